/*
 * Boxes a double array as an IDL value box, following the same pattern as seq1_TimeSlot. The
 * CertainPlf data field and YUncertainPlf's x points carry this box's repository id on their
 * double arrays.
 */
namespace org.omg.BoxedArray._System {


    using System;
    using Ch.Elca.Iiop.Idl;

    [Serializable]
    [RepositoryID("IDL:org/omg/BoxedArray/_System/seq1_double:1.0")]
    public class seq1_double: BoxedValueBase, IIdlEntity {
        
        /// <summary>Instance field m_val for org.omg.BoxedArray._System.seq1_double</summary>
        [IdlSequence(0)]
        private System.Double[] m_val;
        
        public override object GetValue() {
            return m_val;
        }
        
        public static object GetBoxedType() {
            return typeof(System.Double[]);
        }
        
        /// <summary>
        /// Reads the attributes of m_val by its field name, which is how the IdlSequence marking on
        /// that field is exposed. The name string must match the field exactly.
        /// </summary>
        public static object[] GetBoxedTypeAttributes() {
            return typeof(org.omg.BoxedArray._System.seq1_double).GetField("m_val", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).GetCustomAttributes(true);
        }
        
        public static object GetFirstNonBoxedType() {
            return typeof(System.Double[]);
        }
        
        /// <summary>
        /// Returns the type name as a fixed string, which must be kept in step with
        /// GetFirstNonBoxedType.
        /// </summary>
        public static string GetFirstNonBoxedTypeName() {
            return "System.Double[]";
        }
        
        public seq1_double() {}
        
        /// <summary>
        /// Throws ArgumentException on null; an empty array is accepted and boxed as is.
        /// </summary>
        public seq1_double(System.Double[] a) {
            if (a == null) 
                throw new System.ArgumentException("boxed-value-constr: arg may not be null");
            m_val = a;
        }
    }
    
}

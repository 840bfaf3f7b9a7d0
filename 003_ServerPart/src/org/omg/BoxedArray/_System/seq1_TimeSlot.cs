/*
 * Boxes a TimeSlot array as an IDL value box so it can travel as a CORBA value. The instance keeps
 * the array in m_val and returns it through GetValue. The static helpers report the boxed type,
 * the attributes on m_val, and the first non-boxed type, which is the same array type because
 * TimeSlot[] is not itself boxed.
 */
namespace org.omg.BoxedArray._System {


    using System;
    using Ch.Elca.Iiop.Idl;

    [Serializable]
    [RepositoryID("IDL:org/omg/BoxedArray/_System/seq1_TimeSlot:1.0")]
    public class seq1_TimeSlot: BoxedValueBase, IIdlEntity {
        
        /// <summary>Instance field m_val for org.omg.BoxedArray._System.seq1_TimeSlot</summary>
        [IdlSequence(0)]
        private SpaceTime.DataModel.TimeSlot[] m_val;
        
        public override object GetValue() {
            return m_val;
        }
        
        public static object GetBoxedType() {
            return typeof(SpaceTime.DataModel.TimeSlot[]);
        }
        
        /// <summary>
        /// Looks up the private field m_val by name through reflection. Renaming that field makes
        /// GetField return null and this call throw NullReferenceException.
        /// </summary>
        public static object[] GetBoxedTypeAttributes() {
            return typeof(org.omg.BoxedArray._System.seq1_TimeSlot).GetField("m_val", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).GetCustomAttributes(true);
        }
        
        public static object GetFirstNonBoxedType() {
            return typeof(SpaceTime.DataModel.TimeSlot[]);
        }
        
        public static string GetFirstNonBoxedTypeName() {
            return "SpaceTime.DataModel.TimeSlot[]";
        }
        
        /// <summary>
        /// Leaves m_val null, so GetValue returns null for an instance created this way.
        /// </summary>
        public seq1_TimeSlot() {}
        
        /// <summary>
        /// Rejects null with ArgumentException, so instances built through this constructor always
        /// box a real array, which may be empty.
        /// </summary>
        public seq1_TimeSlot(SpaceTime.DataModel.TimeSlot[] a) {
            if (a == null) 
                throw new System.ArgumentException("boxed-value-constr: arg may not be null");
            m_val = a;
        }
    }
    
}

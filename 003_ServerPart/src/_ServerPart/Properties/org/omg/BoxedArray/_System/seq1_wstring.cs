/*
 * CORBA boxed valuetype seq1_wstring, which carries a sequence of wide strings stored internally
 * as an array of WStringValue boxes. It can be built from a plain string array, which
 * BoxedArrayHelper converts, or from a ready WStringValue array. The static helpers report
 * WStringValue[] as the boxed type but string[] as the first non-boxed type. The valuetypes above
 * declare their string arrays in that string[] form.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using Ch.Elca.Iiop.Idl;

namespace org.omg.BoxedArray._System {
  [Serializable]
  [RepositoryID("IDL:org/omg/BoxedArray/_System/seq1_wstring:1.0")]
  public class seq1_wstring: BoxedValueBase, IIdlEntity
  {
    [IdlSequence(0)]
    private global::omg.org.CORBA.WStringValue[] m_val;

    public override object GetValue() {
      return m_val;
    }

    public static object GetBoxedType() {
      return typeof(global::omg.org.CORBA.WStringValue[]);
    }

    public static object[] GetBoxedTypeAttributes() {
      FieldInfo fieldInfo = typeof(seq1_wstring).GetField("m_val", BindingFlags.NonPublic | BindingFlags.Instance);
      Debug.Assert(fieldInfo != null); // internal error
      return fieldInfo.GetCustomAttributes(true);
    }

    /// <summary>creates an instance initialized with the given value</summary>
    public seq1_wstring(string[]  a) {
      if (a == null) {
        throw new System.ArgumentException("boxed-value-constr: arg may not be null");
      }
      // BoxOneDimArray receives this box's runtime type along with the strings; the cast below
      // throws InvalidCastException if its result is not a WStringValue array.
      object mapped = BoxedArrayHelper.BoxOneDimArray(this.GetType(), a);
      m_val = (global::omg.org.CORBA.WStringValue[])mapped;
    }

    /// <summary>returns the non-boxed .NET type</summary>
    public static object GetFirstNonBoxedType() {
      return typeof(string[]);
    }

    /// <summary>returns the name of the non-boxed .NET type</summary>
    public static string GetFirstNonBoxedTypeName() {
      // Equals typeof(string[]).FullName, keeping this name in step with GetFirstNonBoxedType.
      return "System.String[]";
    }

    public seq1_wstring() {
    }

    /// <summary>
    /// Unlike the string[] constructor, this one stores the given WStringValue array directly, with
    /// no conversion.
    /// </summary>
    public seq1_wstring(global::omg.org.CORBA.WStringValue[]  a) {
      if (a == null) {
        throw new System.ArgumentException("boxed-value-constr: arg may not be null");
      }
      this.m_val = a;
    }

  } // end of class

} // end of namespace org.omg.BoxedArray._System

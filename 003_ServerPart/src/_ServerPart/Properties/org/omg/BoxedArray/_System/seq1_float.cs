/*
 * CORBA boxed valuetype seq1_float, which holds a float array and exposes it through GetValue so
 * it can be sent as an IDL sequence of float. The static helpers describe the boxed and unboxed
 * types, both float[] here, and return the custom attributes on the m_val field.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using Ch.Elca.Iiop.Idl;

namespace org.omg.BoxedArray._System {
  [Serializable]
  [RepositoryID("IDL:org/omg/BoxedArray/_System/seq1_float:1.0")]
  public class seq1_float: BoxedValueBase, IIdlEntity
  {
    [IdlSequence(0)]
    private float[] m_val;

    public override object GetValue() {
      return m_val;
    }

    public static object GetBoxedType() {
      return typeof(float[]);
    }

    public static object[] GetBoxedTypeAttributes() {
      FieldInfo fieldInfo = typeof(seq1_float).GetField("m_val", BindingFlags.NonPublic | BindingFlags.Instance);
      Debug.Assert(fieldInfo != null); // internal error
      return fieldInfo.GetCustomAttributes(true);
    }

    /// <summary>returns the non-boxed .NET type</summary>
    public static object GetFirstNonBoxedType() {
      return typeof(float[]);
    }

    /// <summary>returns the name of the non-boxed .NET type</summary>
    public static string GetFirstNonBoxedTypeName() {
      // Matches typeof(float[]).FullName, since float is System.Single; this string and the typeof
      // above must change together.
      return "System.Single[]";
    }

    public seq1_float() {
    }

    /// <summary>
    /// A null argument throws ArgumentException, while an empty array is accepted and stored as is.
    /// </summary>
    public seq1_float(float[]  a) {
      if (a == null) {
        throw new System.ArgumentException("boxed-value-constr: arg may not be null");
      }
      this.m_val = a;
    }

  } // end of class

} // end of namespace org.omg.BoxedArray._System

/*
 * CORBA boxed valuetype seq1_yplf, which wraps a YUncertainPlf array so the array can travel as an
 * IDL sequence. GetValue returns the wrapped array. The static members describe the boxed .NET
 * type, the attributes on the wrapped field, and the unboxed type with its name.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel {
  [Serializable]
  [RepositoryID("IDL:SpaceTime/DataModel/seq1_yplf:1.0")]
  public class seq1_yplf: BoxedValueBase, IIdlEntity
  {
    [IdlSequence(0)]
    private YUncertainPlf[] m_val;

    public override object GetValue() {
      return m_val;
    }

    public static object GetBoxedType() {
      return typeof(YUncertainPlf[]);
    }

    public static object[] GetBoxedTypeAttributes() {
      // Looks up the private field by the literal name m_val, so renaming the field makes this
      // lookup return null; the attributes it returns include the IdlSequence mapping.
      FieldInfo fieldInfo = typeof(seq1_yplf).GetField("m_val", BindingFlags.NonPublic | BindingFlags.Instance);
      Debug.Assert(fieldInfo != null); // internal error
      return fieldInfo.GetCustomAttributes(true);
    }

    /// <summary>returns the non-boxed .NET type</summary>
    public static object GetFirstNonBoxedType() {
      return typeof(SpaceTime.DataModel.YUncertainPlf[]);
    }

    /// <summary>returns the name of the non-boxed .NET type</summary>
    public static string GetFirstNonBoxedTypeName() {
      return "SpaceTime.DataModel.YUncertainPlf[]";
    }

    /// <summary>
    /// Leaves m_val null, so GetValue returns null until the field is filled.
    /// </summary>
    public seq1_yplf() {
    }

    /// <summary>
    /// Rejects null with ArgumentException. It stores the caller's array itself, not a copy, so
    /// later edits to that array show through GetValue.
    /// </summary>
    public seq1_yplf(YUncertainPlf[]  a) {
      if (a == null) {
        throw new System.ArgumentException("boxed-value-constr: arg may not be null");
      }
      this.m_val = a;
    }

  } // end of class

} // end of namespace SpaceTime.DataModel

/*
 * CORBA boxed valuetype seq1_tuple, which wraps an array of the VendorOrders Tuple valuetype so it
 * can be sent as an IDL sequence. Its layout matches the other seq1 boxes: one private m_val
 * field, GetValue returning it, and static helpers for the boxed type, the field's attributes and
 * the unboxed type name.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using Ch.Elca.Iiop.Idl;

namespace org.omg.BoxedArray._System {
  [Serializable]
  [RepositoryID("IDL:org/omg/BoxedArray/_System/seq1_tuple:1.0")]
  public class seq1_tuple: BoxedValueBase, IIdlEntity
  {
    [IdlSequence(0)]
    private SpaceTime.DataModel.VendorOrders.Tuple[] m_val;

    public override object GetValue() {
      return m_val;
    }

    public static object GetBoxedType() {
      // Names the VendorOrders Tuple in full. SpaceTime.DataModel also declares a Tuple with two
      // doubles, and the two are separate types.
      return typeof(SpaceTime.DataModel.VendorOrders.Tuple[]);
    }

    public static object[] GetBoxedTypeAttributes() {
      FieldInfo fieldInfo = typeof(seq1_tuple).GetField("m_val", BindingFlags.NonPublic | BindingFlags.Instance);
      Debug.Assert(fieldInfo != null); // internal error
      return fieldInfo.GetCustomAttributes(true);
    }

    /// <summary>returns the non-boxed .NET type</summary>
    public static object GetFirstNonBoxedType() {
      return typeof(SpaceTime.DataModel.VendorOrders.Tuple[]);
    }

    /// <summary>returns the name of the non-boxed .NET type</summary>
    public static string GetFirstNonBoxedTypeName() {
      // Equals typeof(SpaceTime.DataModel.VendorOrders.Tuple[]).FullName, so it stays in step with
      // GetFirstNonBoxedType.
      return "SpaceTime.DataModel.VendorOrders.Tuple[]";
    }

    public seq1_tuple() {
    }

    /// <summary>
    /// Stores the given array as is after rejecting null; its elements are not checked and may
    /// themselves be null.
    /// </summary>
    public seq1_tuple(SpaceTime.DataModel.VendorOrders.Tuple[]  a) {
      if (a == null) {
        throw new System.ArgumentException("boxed-value-constr: arg may not be null");
      }
      this.m_val = a;
    }

  } // end of class

} // end of namespace org.omg.BoxedArray._System

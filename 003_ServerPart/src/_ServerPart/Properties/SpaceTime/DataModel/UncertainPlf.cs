/*
 * Abstract CORBA valuetype UncertainPlf holding a float array and a YUncertainPlf array, sent as
 * the seq1_float and seq1_yplf boxed sequences. Size, GetItem and GetItemProb are abstract, so
 * UncertainPlfImpl decides how an index maps onto the two arrays.
 */
using System;
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel {
  [Serializable]
  [RepositoryID("IDL:SpaceTime/DataModel/UncertainPlf:1.0")]
  [ImplClass("SpaceTime.DataModel.UncertainPlfImpl")]
  public abstract class UncertainPlf: IIdlEntity
  {
     [BoxedValue("IDL:org/omg/BoxedArray/_System/seq1_float:1.0")]
     protected float[] m__probs;

     [BoxedValue("IDL:SpaceTime/DataModel/seq1_yplf:1.0")]
     protected YUncertainPlf[] m__plfs;

     [FromIdlName("Size")]
     public abstract int Size();

     [FromIdlName("GetItem")]
     public abstract YUncertainPlf GetItem(int index);

     [FromIdlName("GetItemProb")]
     public abstract float GetItemProb(int index);

     protected UncertainPlf() {
     }
  }

} // end of namespace SpaceTime.DataModel

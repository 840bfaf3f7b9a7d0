/*
 * Abstract CORBA valuetype that wraps an array of Item values, boxed as the seq1_item sequence. It
 * declares queries over that array: an element count, lookup by index, a singularity test, a range
 * string, and a float average, minimum and maximum. Every query is abstract, so
 * UncertaintyDistributionDataImpl, named by ImplClass, works out each result, including the result
 * for an empty array.
 */
using System;
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel {
  [Serializable]
  [RepositoryID("IDL:SpaceTime/DataModel/UncertaintyDistributionData:1.0")]
  [ImplClass("SpaceTime.DataModel.UncertaintyDistributionDataImpl")]
  public abstract class UncertaintyDistributionData: IIdlEntity
  {
     [BoxedValue("IDL:SpaceTime/DataModel/seq1_item:1.0")]
     protected Item[] m__items;

     [FromIdlName("Size")]
     public abstract int Size();

     [FromIdlName("IsSingular")]
     public abstract bool IsSingular();

     [FromIdlName("GetItem")]
     public abstract Item GetItem(int index);

     [FromIdlName("GetRangeString")]
     [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     public abstract string GetRangeString();

     [FromIdlName("GetAverage")]
     public abstract float GetAverage();

     [FromIdlName("GetMin")]
     public abstract float GetMin();

     [FromIdlName("GetMax")]
     public abstract float GetMax();

     protected UncertaintyDistributionData() {
     }
  }

} // end of namespace SpaceTime.DataModel

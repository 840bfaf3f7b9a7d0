namespace SpaceTime.DataModel {


    using System;
    using Ch.Elca.Iiop.Idl;

    [Serializable]
    [RepositoryID("IDL:SpaceTime/DataModel/YUncertainPlf:1.0")]
    [ImplClass("SpaceTime.DataModel.YUncertainPlfImpl")]
    public abstract class YUncertainPlf: IIdlEntity {
        
        /// <summary>Instance field m__xPoints for SpaceTime.DataModel.YUncertainPlf</summary>
        [BoxedValue("IDL:org/omg/BoxedArray/_System/seq1_double:1.0")]
        protected System.Double[] m__xPoints;
        
        /// <summary>Instance field m__yPuds for SpaceTime.DataModel.YUncertainPlf</summary>
        [BoxedValue("IDL:SpaceTime/DataModel/seq1_pud:1.0")]
        protected SpaceTime.DataModel.UncertaintyDistributionData[] m__yPuds;
    
        protected YUncertainPlf() {}
        
        /// <summary>Virtual method Size for SpaceTime.DataModel.YUncertainPlf</summary>
        [FromIdlName("Size")]
        public abstract System.Int32 Size();
        
        /// <summary>Virtual method GetX for SpaceTime.DataModel.YUncertainPlf</summary>
        [FromIdlName("GetX")]
        public abstract System.Double GetX(System.Int32 index);
        
        /// <summary>Virtual method GetY for SpaceTime.DataModel.YUncertainPlf</summary>
        [FromIdlName("GetY")]
        public abstract SpaceTime.DataModel.UncertaintyDistributionData GetY(System.Int32 index);
    }
    
}

namespace SpaceTime.DataModel {


    using System;
    using Ch.Elca.Iiop.Idl;

    [Serializable]
    [RepositoryID("IDL:SpaceTime/DataModel/CertainPlf:1.0")]
    [ImplClass("SpaceTime.DataModel.CertainPlfImpl")]
    public abstract class CertainPlf: IIdlEntity {
        
        /// <summary>Instance field m__data for SpaceTime.DataModel.CertainPlf</summary>
        [BoxedValue("IDL:org/omg/BoxedArray/_System/seq1_double:1.0")]
        protected System.Double[] m__data;
    
        protected CertainPlf() {}
        
        /// <summary>Virtual method AddPoint for SpaceTime.DataModel.CertainPlf</summary>
        [FromIdlName("AddPoint")]
        public abstract void AddPoint(System.Double x,System.Double y);
        
        /// <summary>Virtual method Size for SpaceTime.DataModel.CertainPlf</summary>
        [FromIdlName("Size")]
        public abstract System.Int32 Size();
        
        /// <summary>Virtual method GetX for SpaceTime.DataModel.CertainPlf</summary>
        [FromIdlName("GetX")]
        public abstract System.Double GetX(System.Int32 index);
        
        /// <summary>Virtual method GetY for SpaceTime.DataModel.CertainPlf</summary>
        [FromIdlName("GetY")]
        public abstract System.Double GetY(System.Int32 index);
        
        /// <summary>Virtual method GetMaxY for SpaceTime.DataModel.CertainPlf</summary>
        [FromIdlName("GetMaxY")]
        public abstract System.Double GetMaxY();
        
        /// <summary>Virtual method GetMax for SpaceTime.DataModel.CertainPlf</summary>
        [FromIdlName("GetMax")]
        public abstract SpaceTime.DataModel.Tuple GetMax();
        
        /// <summary>Virtual method GetYatX for SpaceTime.DataModel.CertainPlf</summary>
        [FromIdlName("GetYatX")]
        public abstract System.Double GetYatX(System.Double x);
    }
    
}

namespace SpaceTime.DataModel {


    using System;
    using Ch.Elca.Iiop.Idl;

    [Serializable]
    [RepositoryID("IDL:SpaceTime/DataModel/TimeSlot:1.0")]
    [ImplClass("SpaceTime.DataModel.TimeSlotImpl")]
    public abstract class TimeSlot: IIdlEntity {
        
        /// <summary>Instance field m__fCost for SpaceTime.DataModel.TimeSlot</summary>
        protected System.Int32 m__fCost;
        
        /// <summary>Instance field m__sCost for SpaceTime.DataModel.TimeSlot</summary>
        protected System.Int32 m__sCost;
        
        /// <summary>Instance field m__prob for SpaceTime.DataModel.TimeSlot</summary>
        protected System.Double m__prob;
        
        /// <summary>Instance field m__start for SpaceTime.DataModel.TimeSlot</summary>
        protected System.Int64 m__start;
        
        /// <summary>Instance field m__room for SpaceTime.DataModel.TimeSlot</summary>
        [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
        protected System.String m__room;
    
        protected TimeSlot() {}
        
        /// <summary>Virtual property fCost for SpaceTime.DataModel.TimeSlot</summary>
        [FromIdlName("fCost")]
        public abstract System.Int32 fCost {
            [FromIdlName("_get_fCost")]
            get;
        }
        
        /// <summary>Virtual property sCost for SpaceTime.DataModel.TimeSlot</summary>
        [FromIdlName("sCost")]
        public abstract System.Int32 sCost {
            [FromIdlName("_get_sCost")]
            get;
        }
        
        /// <summary>Virtual property Probability for SpaceTime.DataModel.TimeSlot</summary>
        [FromIdlName("Probability")]
        public abstract System.Double Probability {
            [FromIdlName("_get_Probability")]
            get;
        }
        
        /// <summary>Virtual property Start for SpaceTime.DataModel.TimeSlot</summary>
        [FromIdlName("Start")]
        public abstract System.Int64 Start {
            [FromIdlName("_get_Start")]
            get;
        }
    }
    
}

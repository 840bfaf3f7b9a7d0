/*
 * A CORBA value type that pairs an integer event ID with a string value; the string is sent as a
 * boxed wide string, so it can travel as null.
 */
namespace SpaceTime.DataModel {


    using System;
    using Ch.Elca.Iiop.Idl;

    [Serializable]
    [RepositoryID("IDL:SpaceTime/DataModel/SpaceTimeEvent:1.0")]
    [ImplClass("SpaceTime.DataModel.SpaceTimeEventImpl")]
    public abstract class SpaceTimeEvent: IIdlEntity {
        
        /// <summary>Instance field _eventID for SpaceTime.DataModel.SpaceTimeEvent</summary>
        public System.Int32 _eventID;
        
        /// <summary>Instance field _value for SpaceTime.DataModel.SpaceTimeEvent</summary>
        [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
        public System.String _value;
    
        protected SpaceTimeEvent() {}
    }
    
}

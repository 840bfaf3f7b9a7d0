/*
 * A CORBA value type holding two public arrays of Change records, one for changed edges and one
 * for changed properties, each sent over IIOP as a boxed sequence.
 */
namespace SpaceTime.DataModel {


    using System;
    using Ch.Elca.Iiop.Idl;

    /// <summary>
    /// The repository ID ties this type to its IDL declaration, and ImplClass names the concrete
    /// subclass that implements it.
    /// </summary>
    [Serializable]
    [RepositoryID("IDL:SpaceTime/DataModel/NodeChangeSummary:1.0")]
    [ImplClass("SpaceTime.DataModel.NodeChangeSummaryImpl")]
    public abstract class NodeChangeSummary: IIdlEntity {
        
        /// <summary>Instance field _edgesChanged for SpaceTime.DataModel.NodeChangeSummary</summary>
        [BoxedValue("IDL:SpaceTime/DataModel/seq1_change:1.0")]
        public SpaceTime.DataModel.Change[] _edgesChanged;
        
        /// <summary>Instance field _propertiesChanged for SpaceTime.DataModel.NodeChangeSummary</summary>
        [BoxedValue("IDL:SpaceTime/DataModel/seq1_change:1.0")]
        public SpaceTime.DataModel.Change[] _propertiesChanged;
    
        protected NodeChangeSummary() {}
    }
    
}

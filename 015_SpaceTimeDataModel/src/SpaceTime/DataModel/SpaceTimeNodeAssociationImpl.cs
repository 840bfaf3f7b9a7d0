/*
 * Holds four strings that describe one association: the property, its request weight and request
 * preference, and the association type. They are set once by the constructor and only read
 * afterwards, so an instance does not change after creation.
 */
using System;

namespace SpaceTime.DataModel
{
    /// <summary>Represents various parameters of an association. Mostly used to compute goodness of a match
    /// during assiciation.</summary>
    public class SpaceTimeNodeAssociationImpl : MarshalByRefObject, SpaceTimeNodeAssociation, Ch.Elca.Iiop.Idl.IIdlEntity
    {
        private string _property;
        private string _requestWeight;
        private string _requestPref;
        private string _assocType;

        public string Prop
        {
            get { return _property; }
        }
        public string RequestWeight
        {
            get { return _requestWeight; }
        }
        public string RequestPref
        {
            get { return _requestPref; }
        }
        public string AssocType
        {
            get { return _assocType; }
        }

        /// <summary>Creates a new association instance.</summary>
        public SpaceTimeNodeAssociationImpl(string property, string requestWeight, string requestPref, string assocType)
        {
            _property = property;
            _requestWeight = requestWeight;
            _requestPref = requestPref;
            _assocType = assocType;
        }
        /// <summary>
        /// Returning null gives the remoting lease no expiry, so a remoted instance stays reachable
        /// by clients for as long as the process keeps it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}

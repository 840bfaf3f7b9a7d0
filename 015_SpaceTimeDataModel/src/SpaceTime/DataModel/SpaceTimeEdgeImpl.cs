using System;
using System.Collections;

namespace SpaceTime.DataModel
{
	/// <summary>An <code>SpaceTimeEdgeImpl</code> object is used to represent edges that connect nodes in the
	/// SpaceTime world state. Edges are containted by their source nodes and are implemented as directed.
	/// Edges can have their own properties and edge properties are typically used to specify inter-node
	/// relationships to a fine degree of granularity by allowing edges to have distinct properties. Edge
	/// targets are typically expressed using the internal ids of target nodes, so reassociating targets
	/// would require editing the edge property.
	/// <para>Time slots assigned to an edge are not pushed to children nodes.</para></summary>
	public class SpaceTimeEdgeImpl : MarshalByRefObject, SpaceTimeEdge, Ch.Elca.Iiop.Idl.IIdlEntity
    {
        private string _target;
        private string _edgeType;
        private SpaceTimeNode _ownerNode;
        private SpaceTimeNodeImpl _ownerNodeImpl;
        private ArrayList _properties;

		/// <summary>Creates a new edge with the specified target. The target is typically expressed using the
		/// target node's Id.</summary>
        public SpaceTimeEdgeImpl(string target, string edgeType)
        {
			_ownerNode = null;
            _target = target;
			_edgeType = edgeType;
            _properties = new ArrayList();
        }

        /// <summary>
        /// Returning null gives the remoting lease no expiry, so the remote object stays alive
        /// while the process runs.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

		/// <summary>Returns the edge type</summary>
		public string Type {
			get { return _edgeType; }
			// The notification carries the new type, since the field is set first.
			set { _edgeType = value; NotifyChange(); }
		}

		/// <summary>Returns the source node to which the edge object is attached.</summary>
		public SpaceTimeNode OwnerNode {
			get { return _ownerNode; }
			set
			{
				// Properties share the edge's owner node, so a reassigned edge hands its new owner
				// to every property it holds.
				foreach (SpaceTimeProperty prop in _properties)
                {
                    prop.OwnerNode = value;
                }
				
				_ownerNode= value;
				// This stays null when the owner is another SpaceTimeNode implementation.
				_ownerNodeImpl= value as SpaceTimeNodeImpl;
			}
		}

		private SpaceTimeNodeImpl OwnerNodeImpl {
			get { return _ownerNodeImpl; }
		}

		/// <summary>Returns the edge target</summary>
		public string Target {
			get { return _target; }
			set { _target = value; NotifyChange(); }
		}

		/// <summary>Adds a property to the edge</summary>
		public void AddProperty(SpaceTimeProperty property) {
			// Edge properties get OwnerType 2; properties added directly to a node get 1.
			property.OwnerNode = this._ownerNode;
			((SpaceTimePropertyImpl)property).OwnerType = 2;
			((SpaceTimePropertyImpl)property).OwnerEdgeType = this._edgeType;
			_properties.Add(property);
		}

		/// <summary>Returns the number of properties associated with the edge</summary>
		public int GetPropertyCount() {
			return _properties.Count;
		}
		/// <summary>Returns the property at specified index</summary>
		public SpaceTimeProperty GetPropertyAt(int index) {
			return (SpaceTimeProperty) _properties[index];
		}
		/// <summary>Returns the property of specified type. If not found, null is returned.</summary>
		public SpaceTimeProperty GetProperty(string type) {
			return GetPropertyHelper(type);
		}

		/// <summary>Returns the property of specified type. If not found, null is returned.</summary>
		public SpaceTimeProperty GetPropertyHelper(string type) {
			// Linear scan; when types repeat, the first property added wins.
			foreach (SpaceTimeProperty prop in _properties)
                if (prop.PropertyType.Equals(type))
                    return prop;
            
            return null;
		}

		private void NotifyChange() {
			// Detached edges notify nobody, so an edge taken off by RemoveEdge stops notifying its
			// former node.
			if (_ownerNode != null)
				((SpaceTimeNodeImpl)_ownerNode).NotifyChange(SpaceTimeNodeImpl.EDGE_MODIFIED, _edgeType, false);
		}

	} // SpaceTimeEdge
} // namespace SpaceTime.DataModel

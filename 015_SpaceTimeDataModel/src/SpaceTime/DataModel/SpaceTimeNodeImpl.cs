using System;
using System.Collections;

namespace SpaceTime.DataModel
{
	/// <summary>Represents a node in the SpaceTime world state. Each node holds a list of properties (both intrinsic
	/// and dynamic), edges, and children nodes. Any intentional modification to the world state should always go throug
	/// the data adapter class. Finding nodes in the world state should be done through the root class who provides find routines
	/// for arbitrary topographies.
	/// <para> A node and its children mostly make up the data oontained by an occupant in the SpaceTime world architecture.
	/// The object graphic is another data structure that represent updated information about the position, state, and appearance
	/// of the node in the 3D world.</para>
	/// <para>This class does not observer distributed behavior. Distributed router throupgh SpaceTime data adapter.</para></summary>
	public class SpaceTimeNodeImpl: MarshalByRefObject, SpaceTimeNode, Ch.Elca.Iiop.Idl.IIdlEntity
    {
        /// <summary>
        /// Depth value meaning no SuppressUpdate call is outstanding on this node.
        /// </summary>
        private const int NOSUPPRESS = 0;

        private SpaceTimeDataAdapter _dataAdapter;
		private SpaceTimeDataAdapterImpl _dataAdapterImpl;
        private string _name;
        private bool _active;
        private bool _activeAttrAbsent;
        private bool _defaultRulesAllowed;
        private ArrayList _children, _properties, _edges, _timeSlots;
        private SpaceTimeNodeImpl _parent;
        private SpaceTimeEdge _parentEdge;
		private double _score;
		private string _shownInGUI;
        private NodeChangeHistory _changeHistory;

        /// <summary>
        /// Count of unmatched SuppressUpdate calls; every SuppressUpdate must be paired with a
        /// ResumeUpdate.
        /// </summary>
        public int _suppressUpdateDepth;
        /// <summary>
        /// Set when a change arrives while suppressed, so ResumeUpdate can deliver it.
        /// </summary>
        public bool _updatePending;
        /// <summary>
        /// Set by changes that ask for an optimisation hint; it survives suppression and is
        /// consumed when a notification reaches the adapter.
        /// </summary>
        public bool _optHintPending;

        /// <summary>
        /// Special score values; a new node starts at UNSCORED and FlushAllScores returns it there.
        /// </summary>
        public static readonly float SCOREINFEASIBLE = -6;
        public static readonly float UNSCORED = -100;
        public static readonly float SCOREPENDING = -101;

        /// <summary>
        /// Change codes for NotifyChange; every code except DONT_WRITE_HISTORY is recorded in the
        /// node's change history.
        /// </summary>
        internal const int UNKNOWN_CHANGE = -1;
        internal const int DONT_WRITE_HISTORY = 0;
        internal const int EDGE_ADDED = 1;
        internal const int EDGE_REMOVED = 2;
        internal const int EDGE_MODIFIED = 3;
        internal const int PROPERTY_ADDED = 4;
        internal const int PROPERTY_REMOVED = 5;
        internal const int PROPERTY_MODIFIED = 6;

        /// <summary>Creates a new node with the specified data adapter and name. Nodes are
        /// active by default. This constructor should usually be used for instantiating
        /// instances of this class.</summary>
        public SpaceTimeNodeImpl(SpaceTimeDataAdapter dataAdapter, string nodeName, bool active)
        {
            _children = new ArrayList();
            _properties = new ArrayList();
            _edges = new ArrayList();
            _timeSlots = new ArrayList();
            this._dataAdapter = dataAdapter;
			this._dataAdapterImpl = dataAdapter as SpaceTimeDataAdapterImpl;
            this._name = nodeName;
            this._active = active;
            this._activeAttrAbsent = false;
            this._defaultRulesAllowed = false;
            this._parent = null;
			this._score = UNSCORED;
			this._suppressUpdateDepth = 0;
			this._optHintPending = false;
            _changeHistory = new NodeChangeHistory(nodeName);
        }

        /// <summary>Creates a new node with the default active state. Nodes are
        /// active by default.</summary>
        public SpaceTimeNodeImpl(SpaceTimeDataAdapter dataAdapter, string nodeName) : this (dataAdapter, nodeName, true)
        {
            // Must run after the chained constructor, which sets this flag to false.
            _activeAttrAbsent = true;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>Computes and sets current "maxCapacity" property for rooms.</summary>
        public void CalcMaxCapacity()
        {
            // IsA also matches ancestor names, so descendants of a "room" node qualify as well.
            if (! IsA("room"))
                return;

            bool newProperty = false;
			SpaceTimeProperty spaceTimeProp = GetProperty("maxCapacity");
			// An inherited maxCapacity, owned by an ancestor, is shadowed by a new local one; a
			// local value other than "unknown" is left alone. Ownership is compared by node name.
			if (spaceTimeProp != null) {
				if (spaceTimeProp.OwnerNode.Name.Equals(Name)) {
					if ("unknown".Equals(spaceTimeProp.StringValue)) {
						newProperty = true;
					} else
						return;
				}
			}

			// Starting at 0 means missing capacities count as 0 and the result is never negative.
			int maxCapacity = 0;
            SpaceTimeProperty absProp = GetProperty("ClassroomCapacity");
            int val = 0;
            // Capacities stored with StoredDataType 4 contribute their uncertainty minimum cast to
            // int; others contribute IntValue. GetProperty searches ancestors, so these may be
            // inherited.
            if (absProp != null && absProp.StoredDataType == 4)
                val = (int) absProp.GetUncertaintyData().GetMin(); 
            else if (absProp != null)
                val = absProp.IntValue;

            // Example: ClassroomCapacity 40 and TheaterCapacity with minimum 120, the rest absent,
            // give maxCapacity 120.
            maxCapacity = Math.Max(maxCapacity, val);

            SpaceTimeProperty absProp1 = GetProperty("UShapeCapacity");
            val = 0;
            if (absProp1 != null && absProp1.StoredDataType == 4)
                val = (int) absProp1.GetUncertaintyData().GetMin(); 
            else if (absProp1 != null)
                val = absProp1.IntValue;

            maxCapacity = Math.Max(maxCapacity, val);


            SpaceTimeProperty absProp2 = GetProperty("SquareCapacity");
            val = 0;
            if (absProp2 != null && absProp2.StoredDataType == 4)
                val = (int) absProp2.GetUncertaintyData().GetMin(); 
            else if (absProp2 != null)
                val = absProp2.IntValue;

            maxCapacity = Math.Max(maxCapacity, val);

            SpaceTimeProperty absProp3 = GetProperty("TheaterCapacity");
            val = 0;
            if (absProp3 != null && absProp3.StoredDataType == 4)
                val = (int) absProp3.GetUncertaintyData().GetMin(); 
            else if (absProp3 != null)
                val = absProp3.IntValue;

            maxCapacity = Math.Max(maxCapacity, val);

            SpaceTimeProperty absProp4 = GetProperty("ReceptionCapacity");
            val = 0;
            if (absProp4 != null && absProp4.StoredDataType == 4)
                val = (int) absProp4.GetUncertaintyData().GetMin(); 
            else if (absProp4 != null)
                val = absProp4.IntValue;

            maxCapacity = Math.Max(maxCapacity, val);

            SpaceTimeProperty absProp5 = GetProperty("BanquetCapacity");
            val = 0;
            if (absProp5 != null && absProp5.StoredDataType == 4)
                val = (int) absProp5.GetUncertaintyData().GetMin(); 
            else if (absProp5 != null)
                val = absProp5.IntValue;

            maxCapacity = Math.Max(maxCapacity, val);

            SpaceTimeProperty absProp6 = GetProperty("ConferenceCapacity");
            val = 0;
            if (absProp6 != null && absProp6.StoredDataType == 4)
                val = (int) absProp6.GetUncertaintyData().GetMin(); 
            else if (absProp6 != null)
                val = absProp6.IntValue;

            maxCapacity = Math.Max(maxCapacity, val);

			// Reuses the local "unknown" property rather than adding a second one of the same
			// type.
			if (newProperty) {
				spaceTimeProp.SetIntValue(maxCapacity);
				spaceTimeProp.Priority = 0;
				spaceTimeProp.IsDefault = true;
			} else {
				// IsDefault is set before AddProperty, so adding this property does not trigger
				// ApplyDefaultRulesToNode.
				SpaceTimeProperty spaceTimePropNew = _dataAdapter.CreateProperty("maxCapacity");
				spaceTimePropNew.SetIntValue(maxCapacity);
				spaceTimePropNew.Priority = 0;
				spaceTimePropNew.IsDefault = true;
				AddProperty(spaceTimePropNew);
			}
		}

		/// <summary>Returns the data adapter</summary>
		public SpaceTimeDataAdapter GetAdapter() {
			return _dataAdapter;
		}

        public SpaceTimeDataAdapterImpl GetAdapterImpl() {
            return _dataAdapterImpl;
        }

		/// <summary>Whether the node is active</summary>
        public bool Active {
            get { return _active; }
            // Any explicit assignment counts as specifying the attribute.
            set { _active = value; _activeAttrAbsent = false; }
        }

 		/// <summary>Whether the active state was left unspecified</summary>
        public bool ActiveAttrAbsent {
            get { return _activeAttrAbsent; }
        }

        // prevents changes in the node propogating until it is resumed. Local to this instance of the node
        public void SuppressUpdate()
        {
            // Calls nest; only the outermost ResumeUpdate delivers pending changes.
            ++_suppressUpdateDepth;
        }

        // resume updates and propagate any changes that were done before. Local to this instance of the node
        public void ResumeUpdate()
        {
            --(_suppressUpdateDepth);
            // Delivered as DONT_WRITE_HISTORY because each change was already recorded when it
            // happened; the summary collected meanwhile goes out in this single notification.
            if (_suppressUpdateDepth == NOSUPPRESS && _updatePending) {
                NotifyChange(DONT_WRITE_HISTORY, "", false);
                _updatePending = false;
            }
        }

		/// <summary>Whether the node can be assigned default rules</summary>
        public bool DefaultRulesAllowed {
            get { return _defaultRulesAllowed; }
            set { _defaultRulesAllowed = value; }
        }

		/// <summary>Returns the score of the node</summary> 
		public double Score {
			get { return _score; }
            set { 
                // The adapter is notified only on an actual change, and the cast requires a
                // SpaceTimeDataAdapterImpl.
                if (_score != value) { 
                    _score = value;
                    ((SpaceTimeDataAdapterImpl)_dataAdapter).NotifyNodeScoreUpdated( this );
                }
            }
		}

		/// <summary>Whether the object graphic of this instance is written out to disk
		/// for use in the SpaceTime 3D world.</summary>
		public string ShownInGUI {
			get { return _shownInGUI; }
			set { _shownInGUI = value;	}
		}

		/// <summary>Public interface published to users of data model.</summary>
        public void NotifyChange()
        {
            // Public calls count as an unspecified change and always request an optimisation hint.
            NotifyChange(UNKNOWN_CHANGE, "", true);
        }

        public void NotifyChange(int changeType, string sourceId, bool optHintRequired)
        {
            // A node without an adapter records nothing and notifies nobody.
            if (_dataAdapter == null) {
                return;
            }

            if (optHintRequired) {
                _optHintPending = true;
            }

            // History is written before the suppression checks, so changes made while suppressed
            // still appear in the next delivered summary.
            if (changeType != DONT_WRITE_HISTORY) {  // some changes don't need to be archived, eg. intensification info
                WriteChangeToHistory(changeType, sourceId);
            }

            // Adapter-wide suppression returns without marking this node as pending.
            if (((SpaceTimeDataAdapterImpl)_dataAdapter).IsUpdateSuppressed()) {
                return;
            }

            if (_suppressUpdateDepth != NOSUPPRESS) {
                _updatePending = true;
                return;
            }

            // The hint is reset only on delivery, so a hint raised while suppressed is not lost.
            if (_optHintPending) {
                ((SpaceTimeDataAdapterImpl)_dataAdapter).SetLastOptScoreToUnknown();
                _optHintPending = false;
            }

            ((SpaceTimeDataAdapterImpl)_dataAdapter).NotifyNodeChange(this, _changeHistory.PopChangeHistorySummary());

        }

        private void WriteChangeToHistory(int changeType, string sourceId)
        {
            switch (changeType) {
                case UNKNOWN_CHANGE : _changeHistory.GlobalNodeChange(); break;
                case EDGE_ADDED : _changeHistory.EdgeAdded(sourceId); break;
                case EDGE_REMOVED : _changeHistory.EdgeRemoved(sourceId); break;
                case EDGE_MODIFIED : _changeHistory.EdgeModified(sourceId); break;
                case PROPERTY_ADDED : _changeHistory.PropertyAdded(sourceId); break;
                case PROPERTY_REMOVED : _changeHistory.PropertyRemoved(sourceId); break;
                case PROPERTY_MODIFIED : _changeHistory.PropertyModified(sourceId); break;
                // Unrecognised codes are recorded as a change to the whole node.
                default : _changeHistory.GlobalNodeChange(); break;
            }                            
        }

		/// <summary>Returns the number of time slots assigned to the node. This information is used for the time component
		/// of world model.</summary>
        public int TimeSlotsCount()
        {
            return _timeSlots.Count;
        }

		/// <summary>Retuns the time slot at specified index</summary>
        public TimeSlot TimeSlotAt(int index)
        {
            // Indexes past the end yield null; a negative index still throws from ArrayList.
            if (index < TimeSlotsCount())
                return (TimeSlot)_timeSlots[index];
            else
                return null;
        }

		/// <summary>Adds or updates the time solt in point and time.</summary>
        public void UpdateTimeSlot(TimeSlot ts)
        {
            // Slots stay sorted by Start, one per Start value. Scanning from the end makes
            // appending a later slot immediate. Example: starts 1,3,5 plus 4 give 1,3,4,5; another
            // 3 replaces the existing one; 0 goes to the front.
            if (_timeSlots.Count == 0)
            {
                _timeSlots.Add(ts);
                return;
            }

            for (int i = _timeSlots.Count - 1; i >= 0; i--)
            {
                TimeSlot ts1 = (TimeSlot)_timeSlots[i];

                if (ts.Start > ts1.Start)
                {
                    _timeSlots.Insert(i + 1, ts);
                    return;
                }
                else if (ts1.Start == ts.Start)
                {
                    _timeSlots[i] = ts;
                    return;
                }
            }

            _timeSlots.Insert(0, ts);
        }

		/// <summary>Adds a child node</summary>
        public void AddChild(SpaceTimeNode child)
        {
            ((SpaceTimeNodeImpl)child)._parent = this;
            // Only the parent link is set; the child is not taken out of any previous parent's
            // list.
            _children.Add(child);
        }

		/// <summary>Adds a child node at specified index</summary>
		public void AddChildAt(SpaceTimeNode child, int index)
        {
            ((SpaceTimeNodeImpl)child)._parent = this;
            _children.Insert(index, child);
        }

		/// <summary>Remove a child by name</summary>
        public void RemoveChild(string childName)
        {
            // Removes only the first direct child with that name; no match does nothing.
            int size = _children.Count;
            for (int i = 0; i < size; i++)
            {
                SpaceTimeNodeImpl child = (SpaceTimeNodeImpl)_children[i];
                if (childName.Equals(child._name))
                {
                    _children.RemoveAt(i);
                    return;
                }
            }
        }

		/// <summary>Finds and returns a child node of specified name. Searches recursively</summary>
        public SpaceTimeNode FindChild(string childName)
        {
            // Depth first: a child's whole subtree is searched before its next sibling, and the
            // first match in that order is returned.
            int size = _children.Count;
            for (int i = 0; i < size; i++)
            {
                SpaceTimeNodeImpl child = (SpaceTimeNodeImpl)_children[i];
                if (childName.Equals(child._name))
                    return child;
                else
                {
                    SpaceTimeNode desc = child.FindChild(childName);
                    if (desc != null)
                        return desc;
                }
            }

            return null;
        }

		/// <summary>Returns the number of children</summary>
        public int GetChildrenCount()
        {
            return _children.Count;
        }

		/// <summary>Returns the name of the node</summary>
		public string Name {
			get { return _name; }
		}

		/// <summary>Returns the display name of the node. The display name is stored in the "label" property</summary>
        public string GetDisplayName()
        {
            // Falls back to the node name when no "label" exists on this node or any ancestor.
            SpaceTimeProperty labelProp = GetProperty("label");
            if (labelProp == null)
                return _name;
            else
                return labelProp.StringValue;
        }

		/// <summary>Returns the parent node</summary>
		public SpaceTimeNode Parent {
			get { return _parent; }
		}

		/// <summary>Returns the root parent</summary>
        public SpaceTimeNode GetRootParent()
        {
            // A root node returns null, not itself.
            if (_parent == null)
                return null;

            SpaceTimeNode n = _parent;
            while (n.Parent != null)
                n = n.Parent;

            return n;
        }

		/// <summary>Returns child node at specified index</summary>
        public SpaceTimeNode GetChild(int index)
        {
            return (SpaceTimeNode)_children[index];
        }

		/// <summary>Returns a DMArrayList that contains property types that are not associated to a derived property</summary>
        public DMArrayList GetUnassociatedPropertyNames()
        {
            ArrayList currentNames = new ArrayList();
            GetUnassignedPropertyNames(currentNames);

            return new DMArrayListImpl(currentNames);
        }

        /// <summary>
        /// Walks from this node up through its ancestors; each name is listed once, and names the
        /// adapter maps to an associated property are left out.
        /// </summary>
        private void GetUnassignedPropertyNames(ArrayList currentNames)
        {
            int size = _properties.Count;
            for (int i = 0; i < size; i++)
            {
                SpaceTimeProperty p = (SpaceTimeProperty)_properties[i];
                string name = p.PropertyType;

                // check whether any predecessor property derives from this one
                string associated = _dataAdapter.GetAssociatedPropertyName(name);
                if ( associated == null)  {
                    if (!currentNames.Contains(p.PropertyType))
                        currentNames.Add(p.PropertyType);
                }
            }

            if (_parent != null)
                _parent.GetUnassignedPropertyNames(currentNames);
        }

		/// <summary>Returns a DMArrayList that contains all property types on the node</summary>
        public DMArrayList GetPropertyNames()
        {
            ArrayList currentNames = new ArrayList();
            GetPropertyNames(currentNames);

            return new DMArrayListImpl(currentNames);
        }

        /// <summary>
        /// Same walk as GetUnassignedPropertyNames but keeps every name; this node's names come
        /// first.
        /// </summary>
        private void GetPropertyNames(ArrayList currentNames)
        {
            int size = _properties.Count;
            for (int i = 0; i < size; i++)
            {
                SpaceTimeProperty p = (SpaceTimeProperty)_properties[i];
                string name = p.PropertyType;

                // all properties are shown (including probabilistic and derived) properties
                if (!currentNames.Contains(p.PropertyType))
                    currentNames.Add(p.PropertyType);
            }

            if (_parent != null)
                _parent.GetPropertyNames(currentNames);
        }
		/// <summary>Returns the number of edges</summary>
        public int GetEdgeCount()
        {
            return _edges.Count;
        }

		/// <summary>Returns the number of  properties. Does not search the predecessor</summary>
        public int GetLocalPropertyCount()
        {
            return _properties.Count;
        }

		/// <summary>Returns the property at specified index</summary>
        public SpaceTimeProperty GetLocalProperty(int index)
        {
            return (SpaceTimeProperty)_properties[index];
        }

		/// <summary>Finds and returns the property of specified type. Searches the predecessors if node
		/// doesn't have the property.</summary>
		public SpaceTimeProperty GetProperty(string name) {
			return GetPropertyHelper(name);
		}

		/// <summary>Finds and returns the property of specified type. Searches the predecessors if node
		/// doesn't have the property.</summary>
		public SpaceTimeProperty GetPropertyHelper(string name)
        {
            // Local properties are checked first, so a local property shadows an inherited one of
            // the same type.
            if (name == null)
                return null;

            int size = _properties.Count;
            for (int i = 0; i < size; i++)
            {
                SpaceTimeProperty prop = (SpaceTimeProperty)_properties[i];
                if (name.Equals(prop.PropertyType))
                    return prop;
            }

            if (_parent != null)
                return _parent.GetProperty(name);
            else
                return null;
        }

		/// <summary>Whether the node is of specified type. Searches the predecessors.</summary>
		public bool IsA(string name) {
			// A node is of a type when its own name or an ancestor's name equals it.
			if (name == null)
				return false;
			
			if (name.Equals(_name))
				return true;
			
			if (_parent != null)
				return _parent.IsA(name);
			
			return false;
		}

		/// <summary>Removes a property by type</summary>
        public void RemoveLocalProperty(string type)
        {
            int size = _properties.Count;

            // Suppression merges the removal and any changes from reapplied default rules into one
            // notification.
            SuppressUpdate();

            // Only the first property of that type is removed.
            for (int i = 0; i < size; i++)
            {
                SpaceTimeProperty p = (SpaceTimeProperty)_properties[i];
                if (p.PropertyType.Equals(type))
                {
                    // Removing a derived property does not request an optimisation hint.
                    bool optHintNeeded = ! ((SpaceTimePropertyImpl)p).IsDerived;
                    _properties.RemoveAt(i);
                    NotifyChange(PROPERTY_REMOVED, p.PropertyType, optHintNeeded);
                    // Default rules are reapplied only after removing an explicit, non-derived
                    // property, so a rule can supply a replacement.
                    if (p.IsDefault || ((SpaceTimePropertyImpl)p).IsDerived)
                        break;

                    _dataAdapter.ApplyDefaultRulesToNode(this);
                    break;
                }
            }

            ResumeUpdate();
        }

		/// <summary>Removes all properties that were assigned by default rules.</summary>
		public void ResetDefaultProperties() {
			int size = _properties.Count;
            SuppressUpdate();
			// Runs backwards so RemoveAt does not shift entries not yet visited.
			for (int i=size-1; i>=0; i--) {
				SpaceTimeProperty p = (SpaceTimeProperty) _properties[i];
				if (p.IsDefault) {
					_properties.RemoveAt(i);
                    NotifyChange(PROPERTY_REMOVED, p.PropertyType, false);
				}
			}
            ResumeUpdate();
		}

		/// <summary>Forces reapplication of default rules</summary>
		public void ApplyDefaultRules() {
			_dataAdapter.ApplyDefaultRulesToNode(this);
		}

		/// <summary>Returns the edge at specified index</summary>
		public SpaceTimeEdge GetEdgeAt(int index) {
			return (SpaceTimeEdge) _edges[index];
		}

		/// <summary>Returns the edge of specified type</summary>
		public SpaceTimeEdge GetEdge(string edgeType) {
			return GetEdgeHelper(edgeType);
		}

		/// <summary>Returns the edge of specified type</summary>
		public SpaceTimeEdge GetEdgeHelper(string edgeType) {
			// edgeType must not be null; the first edge of that type wins.
			foreach (SpaceTimeEdge e in _edges) {
				if (edgeType.Equals(e.Type))
					return e;
			}
			return null;
		}

		/// <summary>Gets the value of edge property. Returns null of edge or edge property is missing.</summary> 
        public SpaceTimeProperty GetEdgeProperty(string edgeType, string propertyType)
        {
			return GetEdgePropertyHelper(edgeType, propertyType);
        }

		/// <summary>Gets the value of edge property. Returns null of edge or edge property is missing.</summary> 
        public SpaceTimeProperty GetEdgePropertyHelper(string edgeType, string propertyType)
        {
            if (edgeType == null || propertyType == null)
                return null;

            int size = _edges.Count;
            // Every edge of the type is searched, not only the first, until a matching property is
            // found.
            for (int i = 0; i < size; i++)
            {
                SpaceTimeEdge edge = (SpaceTimeEdge)_edges[i];
                if (edgeType.Equals(edge.Type))
                {
                    int pSize = edge.GetPropertyCount();
                    for (int j = 0; j < pSize; j++)
                    {
                        SpaceTimeProperty prop = edge.GetPropertyAt(j);
                        if (propertyType.Equals(prop.PropertyType))
                            return prop;
                    }
                }
            }

            return null;
        }

		/// <summary>Assigns a new property to this node. The property set does not contain properties owned by
		/// predecessors and edges.</summary>
		public void AddProperty(SpaceTimeProperty property)
        {
            if (property == null)
                return;

            // Suppression merges the addition and any default-rule changes into one notification.
            SuppressUpdate();
            _properties.Add(property);

            // Marks the property as node-owned: OwnerType 1, while edges use 2.
            property.OwnerNode = this;
			((SpaceTimePropertyImpl)property).OwnerType= 1;
            bool updateHintRequired = ! ((SpaceTimePropertyImpl)property).IsDerived;
            NotifyChange(PROPERTY_ADDED, property.PropertyType, updateHintRequired);
            // Default and derived properties do not trigger default rules.
            if (!property.IsDefault && ! ((SpaceTimePropertyImpl)property).IsDerived)
                _dataAdapter.ApplyDefaultRulesToNode(this);

            ResumeUpdate();
        }
		/// <summary>Adds a new property to the existing edge </summary>
		public void AddEdgeProperty(string edgeType, SpaceTimeProperty edgeProperty) {
			// Only the first edge of that type receives the property; no match does nothing and
			// sends no notification.
			int size = _edges.Count;
			for (int i=0; i<size; i++) {
				SpaceTimeEdge e = (SpaceTimeEdge) _edges[i];
				if (e.Type.Equals(edgeType)) {
					e.AddProperty(edgeProperty);
                    NotifyChange(EDGE_MODIFIED, edgeType, false);
					return;
				}
			}
		}

		/// <summary>Adds a new edge. The edge should not have been added to any other node.</summary>
        public void AddEdge(SpaceTimeEdge edge)
        {
            ((SpaceTimeEdgeImpl)edge).OwnerNode = this;
            // The owner is set before adding, which also passes this node to the edge's existing
            // properties.
            _edges.Add(edge);
            NotifyChange(EDGE_ADDED, edge.Type, false);
        }

		/// <summary>Removes an edge of specified type. Ignores if the edge is not found for this node.</summary>
		public void RemoveEdge(string edgeType) {
			int size = _edges.Count;
			for (int i=0; i< size; i++) {
				SpaceTimeEdge edge = (SpaceTimeEdge) _edges[i];
				if (edge.Type.Equals(edgeType)) {
					((SpaceTimeEdgeImpl)edge).OwnerNode= null;
					// The owner was cleared just above, so the detached edge and its properties no
					// longer point at this node.
					_edges.RemoveAt(i);
                    NotifyChange(EDGE_REMOVED, edgeType, false);
					return;
				}
			}
		}

		/// <summary>Returns the parentEdge that leads to this node. Used in determining child nodes that are target
		/// of time slots.</summary>
		public SpaceTimeEdge ParentEdge {
			get { return _parentEdge; }
			set { _parentEdge = value; }
		}

		/// <summary>Recursively sets the score of every node to unscored status.</summary>
		public void FlushAllScores() {
            SuppressUpdate();
			// Assigned directly, bypassing Score, so no per-node score notification is sent.
			_score= UNSCORED;
            NotifyChange(UNKNOWN_CHANGE, "", false);
			// Suppression is per node: each child delivers its own change when its call returns,
			// and this node's change goes out once after all children.
			int size= _children.Count;
			for (int i=0; i<size; i++) {
				SpaceTimeNode n= (SpaceTimeNode) _children[i];
				n.FlushAllScores();
			}
            ResumeUpdate();
		}

		/// <summary>Removes this node from world tree so the node can garbage collected.</summary>
		public void Release() {
			// Children stay attached to this node. Must not be called on a node with no parent.
			_properties.Clear();
			_edges.Clear();
			_parent._children.Remove(this);
		}

		/// <summary>Returns the index of this node to its parent's children array.</summary>
		public int GetParentIndex() {
			// Returns -1 if the parent no longer lists this node; a node with no parent throws.
			return _parent._children.IndexOf(this);
		}

		/// <summary>Returns the name of node</summary>
		public override string ToString() {
			return Name;
		}
	}
}

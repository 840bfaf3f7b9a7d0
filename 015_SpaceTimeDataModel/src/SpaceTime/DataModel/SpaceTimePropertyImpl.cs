using System;
using System.Xml;
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel
{
	/// <summary>
	/// Default implementation for SpaceTimeProperty interface.
	/// </summary>
	public class SpaceTimePropertyImpl : MarshalByRefObject, SpaceTimeProperty, IIdlEntity
	{
		//---- constants for data types ---------------------

		/// <summary>
		/// property data type : integer.
		/// </summary>
        public const int DATATYPE_INT = 0;

		/// <summary>
		/// property data type : enumeration (string).
		/// </summary>
        public const int DATATYPE_STRING = 2;
        
		/// <summary>
		/// property data type : plf of values incertain of abs-height.
		/// </summary>
        public const int DATATYPE_PLFINT = 3;

		/// <summary>
		/// property data type : plf of times incertain on time axis.
		/// </summary>
		public const int DATATYPE_PLFTIME = 4;
		
		/// <summary>
		/// property data type : plf of durations incertain of abs-height.
		/// </summary>
		public const int DATATYPE_PLFDURATION = 5;

		/// <summary>
		/// property data type : plf of money incertain of abs-height.
		/// </summary>
        public const int DATATYPE_MONEY = 6;

		// constants for stored data types

        public const int STOREDDATA_INT = 0;
        /// <summary>
        /// The stored-type codes do not match the data-type codes (money is 6 as a data type and 7
        /// as stored), so the two must not be swapped. INT and MONEY read _intValue, STRING reads
        /// _stringValue, and the PLF and PUD kinds read their own reference field.
        /// </summary>
        public const int STOREDDATA_STRING = 2;
        public const int STOREDDATA_CERTAIN_PLF = 3;
        public const int STOREDDATA_PUD = 4;
        public const int STOREDDATA_YUNCERTAIN_PLF = 5;
        public const int STOREDDATA_UNCERTAIN_PLF = 6;
        public const int STOREDDATA_MONEY = 7;

		/// <summary>
		/// this value denotes properties with undefined priority (under construction)!
		/// </summary>
        public const int PRIORITY_UNDEFINED = -1;

		// some special strings that can be the value of a string-property
		
		/// <summary>
		/// value unknown for data of type string is meant to express
		/// that a property for some objects does have a value (the value is just unknown).
		/// e.g. using "unknown" indicates
		/// that such a property for a given object does exist but that this value is unknown
		/// (whereas using an empty string or a null value means that the property for a given
		/// object simply does not exist).
		/// </summary>
        public const string VALUE_UNKNOWN = "unknown";

		/// <summary>
		/// value absent for data of type string is meant to express
		/// that a property for some objects has a value that is absent
		/// (whereas VALUE_UNKNOWN indicates that the value is just unknown).
		/// </summary>
		public const string VALUE_ABSENT = "absent";

		//---- constants for property origin -----------------

		/// <summary>
		/// this value indicates a property of undefined origin.
		/// </summary>
		public const int OWNER_UNDEFINED = 0;

		/// <summary>
		/// this value indicates a property of a node.
		/// </summary>
        public const int OWNER_NODE = 1;

		/// <summary>
		/// this value indicates a property of an edge.
		/// </summary>
        public const int OWNER_EDGE = 2;

        /// <summary>
        /// Set only through OwnerNode. While it is null, suppression, notification and rule calls
        /// from this property do nothing.
        /// </summary>
        private SpaceTimeNode _ownerNode;

		/// <summary>
		/// OWNER_UNDEFINED if local property, or one of the OWNER_* values.
		/// </summary>
		private int _ownerType;

        private String _edgeType;
		/// <summary>
		/// True only after SetIntValue, SetMoneyValue or SetStringValue. The PLF and uncertainty
		/// setters clear it.
		/// </summary>
		private bool _containsValue;

		/// <summary>
		/// set format to use to store value in SpaceTime application. 
		/// </summary>
        private int _dataType;

		/// <summary>
		/// represents storage format that was used to input data at load time.
		/// </summary>
        private int _storedDataType;

		/// <summary>
		/// define if the value comes from an update rule or antecedent propagation (true),
		/// or is an explicit value (false).
		/// </summary>
		private bool _isDefault;

		// priority of property 
        // (at construction : priority undefined)
        private int _priority;

		/// <summary>
		/// storage for certain PLFs.
		/// </summary>
		private CertainPlf _certainPlf;

		/// <summary>
		/// storage format for Plfs subject to uncertainty on y-size.
		/// </summary>
        private YUncertainPlf _yUncertainPlf;

		/// <summary>
		/// storage for PLFs subject to uncertainty.
		/// </summary>
		private UncertainPlf _uncertainPlf;

		/// <summary>
		/// storage place for uncertainty distribution data.
		/// </summary>
		private UncertaintyDistributionData _uncertaintyData;

		//---- other private fields -----------------------

        private String _type; // equal to the id of the property
        private int _intValue;
        private String _stringValue;
		/// <summary>
		/// Derived properties are reported as not visible and never start default rule evaluation.
		/// </summary>
		private bool _isDerived;
		private SpaceTimeNodePropertyDef _pdef;

		/// <summary>
		/// Normally, all prioprties should be subjet to defaut rule evaluation, which means that when
		/// a notification comes on a given property, the default properties attached to the node
		/// should be all updated. However, this may be explicitely inhibited as this is the case here,
		/// for cost-related properties, because updating the default properties
		/// would led to an infinite recursion since updating the default properties may cause the cost-related
		/// properties to be notified.
		/// </summary>
		private bool _ignoreRules;

		//---- constructors ------------------------------

		public SpaceTimePropertyImpl(String propertyType)
        {			
            // A new property is explicit, holds no value and has undefined priority. propertyType
            // must not be null, because it is compared with Equals below.
            _ownerNode = null;
            _ownerType = OWNER_UNDEFINED;
            _edgeType = null;
            _containsValue = false;
            _dataType = DATATYPE_INT;
            _storedDataType = STOREDDATA_INT;
			_isDefault = false;
            _priority = PRIORITY_UNDEFINED;
			_certainPlf = null;
			_yUncertainPlf = null;
			_uncertainPlf = null;
            _type = propertyType;
			_isDerived = false;
			_pdef = null;
			_ignoreRules = false;

			// cost-related properties are not sujet to rule evaluation,
			// since updating the default properties may in turn
			// lead to the notification of the cost-related properties
			if ( propertyType.Equals("currentRoomsCost")
				|| propertyType.Equals("currentVendorsCost")
				|| propertyType.Equals("totalCurrentCost")
				|| propertyType.Equals("currentRoomCost"))
			{
				_ignoreRules = true;
			}
		}

		//-------------------------------------------------
		// update notification
		//-------------------------------------------------

		/// <summary>
		/// suppress update notification when a modification occurs on this property.
		/// In fact, this method is used to relay the call to the owner (a node or an edge).
		/// Those owners are subject to update notification for optimistaion purpose.
		/// Furthermore, any modification operation will cause a subsequent call to NotifyChange;
		/// this one will check if update nofification is suppressed at node or edge level.
		/// </summary>
		private void SuppressUpdate()
		{
			// The cast requires every owner to be a SpaceTimeNodeImpl. Each call must be matched
			// by ResumeUpdate so the node does not stay suppressed.
			if (_ownerNode != null) { ((SpaceTimeNodeImpl) _ownerNode).SuppressUpdate(); }
		}

		/// <summary>
		/// resumes the update notification (see comments for SuppressUpdate ())
		/// @see SpaceTimeNodeImpl.ResumeUpdate ()
		/// </summary>
		private void ResumeUpdate()
		{
			if (_ownerNode != null) { ((SpaceTimeNodeImpl) _ownerNode).ResumeUpdate(); }
		}

		/// <summary>
		/// Notifies any modification to observer.
		/// Observers are the dialog showing the property, and optionallly
		/// the node owner.
		/// </summary>
		private void NotifyChange ()
		{
			if (_ownerNode != null)
			{
				// Node-owned properties report their own type. Any other owner type reports the
				// edge type and is always flagged as not visible.
				if (_ownerType == OWNER_NODE) 
				{
					// Derived properties and the shownInGui property are passed as not visible.
					bool visible = ! _isDerived && ! _type.Equals ("shownInGui");
					((SpaceTimeNodeImpl) _ownerNode).NotifyChange (6, _type, visible);
				} 
				else
				{
					((SpaceTimeNodeImpl) _ownerNode).NotifyChange (3, _edgeType, false);
				}
			}
		}
		
		//-------------------------------------------------
		// basic property management (inherited from MarshalByRefObject)
		//-------------------------------------------------

		/// <summary>
		/// suppress timeout of .Net Lease objects. Lifetimeservice is infinite.
		/// @see System.MarshalByRefObject.InitializeLifetimeService
		/// @see System.Runtime.Remoting.Lifetime.ILease.Renew
		/// </summary> 
		public override object InitializeLifetimeService()
		{
			// A null lease keeps the remoted object alive until it is explicitly disconnected.
			return null;
		}

		/// <summary>
		/// get all allowed values for this property. The value set is retrieved
		/// from the associated SpaceTimeNodePropertyDef property (node).
		/// </summary>
		/// <returns>return an array of String or null if not keyword set exists for this property.</returns>
		public String[] GetAllowedValues()
		{
			if (_pdef != null) { return _pdef.GetAllowedValues();}
			else {return null;}
		}

		internal void SetPropertyDefinition (SpaceTimeNodePropertyDef pdef)
		{
			_pdef = pdef;
			// An unrecognised type name, or a null definition, leaves _dataType unchanged. A null
			// definition also makes Label, Category and GetAllowedValues return null and removes
			// the string value check.
			if (pdef != null)
			{
				String type = pdef.Type;
				if (type.Equals ("int"))
				{
					_dataType = DATATYPE_INT;
				} else if (type.Equals ("str"))
				{
					_dataType = DATATYPE_STRING;
				} else if (type.Equals ("money"))
				{
					_dataType = DATATYPE_MONEY;
				} else if (type.Equals ("plf"))
				{
					_dataType = DATATYPE_PLFINT;
				}
			}
		}

		//-------------------------------------------------
		// specific methods for accessing PropertyValue`s
		// Original PropertyValue stuff is not used anymore.
		//-------------------------------------------------

		/// <summary>Original PropertyValue stuff is not used anymore.</summary>
		public PropertyValue GetOriginalValue()
		{
			return null;
		}

		/// <summary>Originnal PropertyValue mechanism not used anymore.</summary>
		public void InitializeOriginalValue()
		{
		}

		/// <summary>Originnal PropertyValue mechanism not used anymore.</summary>
		public void FlushOriginalValue()
		{
		}

		/// <summary> Originnal PropertyValue mechanism not used anymore.</summary>
		public PropertyValue GetValue()
		{
			return null;
		}

		//-------------------------------------------------
		// PLF methods
		//-------------------------------------------------

		public CertainPlf GetCertainPlf ()
		{
			return _certainPlf;
		}

		public YUncertainPlf GetYUncertainPlf ()
		{
			return _yUncertainPlf;
		}

		public UncertainPlf GetUncertainPlf ()
		{
			return _uncertainPlf;
		}

		/// <summary>
		/// Sets a certain PLF with the given data type.
		/// </summary>
		public void SetCertainPlf (CertainPlf certainPlf, int dataType)
		{
			// Suppression covers the whole update, so NotifyChange and ApplyDefaultRules both run
			// while the owner's updates are held; ResumeUpdate is called last.
			this.SuppressUpdate ();

			// suppress old value
			this.ResetValues ();

			// affect new value
			_certainPlf = certainPlf;
			// This is the only PLF setter that also overwrites the interface data type; the others
			// keep _dataType.
			_dataType = dataType;
			// ResetDefault must run before ApplyDefaultRules, because that method returns early
			// while _isDefault is set, and an explicit value would then trigger no rules.
			_storedDataType = STOREDDATA_CERTAIN_PLF;

			// the property is no longer a default resulting from propagation or
			// rule (it is explicit)
			this.ResetDefault ();
			// PLF storage does not count as a value for ContainsValue.
			_containsValue = false;

			// broadcast modification notification :
			// ... perform pre-notification updates ...

			// ... broadcast notification to observers ...
			this.NotifyChange ();

			// ... perform post-notification updates ...
			this.ApplyDefaultRules ();

			this.ResumeUpdate ();
		}

		/// <summary>
		/// Sets a PLF uncertain on y-size.
		/// </summary>
		public void SetYUncertainPlf (YUncertainPlf yUncertainPlf)
		{
			// Same sequence as SetCertainPlf. Only the storage kind changes; _dataType stays as it
			// was.
			this.SuppressUpdate ();

			// suppress old value
			this.ResetValues ();

			// affect new value
			_yUncertainPlf = yUncertainPlf;
			_storedDataType = STOREDDATA_YUNCERTAIN_PLF;

			// the property is no longer a default resulting from propagation or
			// rule (it is explicit)
			this.ResetDefault ();
			_containsValue = false;

			// broadcast modification notification :
			// ... perform pre-notification updates ...

			// ... broadcast notification to observers ...
			this.NotifyChange ();

			// ... perform post-notification updates ...
			this.ApplyDefaultRules ();

			this.ResumeUpdate ();
		}

		/// <summary>
		/// Sets a PLF subject to uncertainty.
		/// </summary>
		public void SetUncertainPlf (UncertainPlf uncertainPlf)
		{
			// Same sequence as SetCertainPlf; _dataType is kept.
			this.SuppressUpdate ();

			// suppress old value
			this.ResetValues ();

			// affect new value
			_uncertainPlf = uncertainPlf;
			_storedDataType = STOREDDATA_UNCERTAIN_PLF;

			// the property is no longer a default resulting from propagation or
			// rule (it is explicit)
			this.ResetDefault ();
			_containsValue = false;

			// broadcast modification notification :
			// ... perform pre-notification updates ...

			// ... broadcast notification to observers ...
			this.NotifyChange ();

			// ... perform post-notification updates ...
			this.ApplyDefaultRules ();

			this.ResumeUpdate ();
		}

		/// <summary>
		/// Returns the uncertainty distribution.
		/// </summary>
		public UncertaintyDistributionData GetUncertaintyData ()
		{
			return _uncertaintyData;
		}

		/// <summary>
		/// Sets the uncertainty distribution.
		/// </summary>
		public void SetUncertaintyData (UncertaintyDistributionData uncertaintyData)
		{
			// Same sequence as the PLF setters. ToString renders this storage as an uncertainty
			// element.
			this.SuppressUpdate ();

			// suppress old value
			this.ResetValues ();

			// affect new value
			_uncertaintyData = uncertaintyData;
			_storedDataType = STOREDDATA_PUD;

			// the property is no longer a default resulting from propagation or
			// rule (it is explicit)
			this.ResetDefault ();
			_containsValue = false;

			// broadcast modification notification :
			// ... perform pre-notification updates ...

			// ... broadcast notification to observers ...
			this.NotifyChange ();

			// ... perform post-notification updates ...
			this.ApplyDefaultRules ();

			this.ResumeUpdate ();
		}

		//-------------------------------------------------
		// Other methods
		//-------------------------------------------------

		/// <summary>
		/// affect the node to which the property belongs.
		/// </summary>
		public SpaceTimeNode OwnerNode 
		{
			get { return _ownerNode; }
			// Assigning an owner enables notifications. Rules also require OwnerType to be
			// OWNER_NODE.
			set { _ownerNode = value; }
		}
	
		/// <summary>
		/// affect the string denoting the type of edge to which the property belongs
		/// </summary>
		public String OwnerEdgeType
		{
			// Used as the notification key only when OwnerType is not OWNER_NODE.
			set { _edgeType = value; }
		}

		/// <summary>
		/// Owner type can be one of OWNER_UNDEFINED, OWNER_NODE or OWNER_EDGE
		/// tells api client to use ownerNode or ownerEdge.
		/// </summary>
		public int OwnerType
		{
			get { return _ownerType; }
			set { _ownerType = value; }
		}

		/// <summary>
		/// Returns the text label representing this property.
		/// </summary>
		public String Label
		{
			get { if (_pdef != null) { return _pdef.Label; } else {return null;} }
		}

		/// <summary>
		/// Returns the priority of this property. Lower numbers have higher priority.
		/// </summary>
		public int Priority
		{
			get { return _priority ; }
			set { _priority = value; }
		}

		/// <summary>
		/// Returns the category of this property
		/// </summary>
		public String Category
		{
			get { if (_pdef != null) { return _pdef.Category; } else {return null;} }
		}
	
		/// <summary>
		/// Returns the category of this property for services
		/// </summary>
		public String ServiceCategory
		{
			get { if (_pdef != null) { return _pdef.ServiceCategory; } else {return null;} }
		}
	
		/// <summary>
		/// Show if this property should be shown in gui.
		/// </summary>
		public bool IsHidden
		{
			get { return (_pdef != null) && _pdef.IsHidden; }
		}
	
		/// <summary>
		/// Returns true only if (a) "isEditable" attribute is not defined for this property,
		/// (b) "isEditable" attribute for this property has a value other than "noneditable" or "dependent".
		/// </summary>
		public bool IsEditable
		{
			get 
			{ 
				if (_pdef != null) 
				{ 
					String value = _pdef.IsEditable;
					if (value != null) 
					{
						// A null definition or a missing attribute counts as editable. Only these
						// two exact, case-sensitive values make the property read-only.
						if (value.Equals ("noneditable") || value.Equals ("dependent")) 
						{
							return false;
						}
					}
				} 

				return true; // if no "isEditable" attribute was defined, return true.
			}
		}
		
		/// <summary>
		/// Returns the property is init/default state (true means result coming from default rule).
		/// </summary>
		public bool IsDefault
		{
			get { return _isDefault; }
			set { _isDefault = value; }
		}
		private void ResetDefault ()
		{
			// n.b. if ever the property bacame explicit, it cannot be resetted as being
			// no longer explicit.
			if (_isDefault)
			{
				// Promotion happens once: an explicit property never becomes default again through
				// this path.
				_isDefault = false;

				// the derived value put in place by an update rule becomes and explicit value,
				// that will never be overriden by any rule.
				_priority = OwnerNode.GetAdapter ().GetParameters ().maxPriority + 1;
			}
		}

		/// <summary>
		/// For some properties, it is impossible to have explicit values.
		/// Example: "shownInGui", or e.g. properties for which a default rule is attached without
		/// any explicit value (coming from file) being provided.
		/// </summary>
		public bool IsDerived
		{
			get { return _isDerived; }
			set { _isDerived = value; }
		}

		/// <summary>
		/// assign int value to this property. Do not apply property change rules
		/// to set default values for other properties since we are in the process
		/// of explicitly modifying another property.
		/// </summary>
		public void SetIntValue(int value)
		{
			this.SuppressUpdate ();

			// suppress old value
			this.ResetValues ();

			// affect new value
			_intValue = value;
			// Int and money share _intValue; only _storedDataType tells them apart.
			_containsValue = true;
			_storedDataType = STOREDDATA_INT;

			// the property is no longer a default resulting from propagation or
			// rule (it is explicit)
			this.ResetDefault ();

			// broadcast modification notification :
			// ... perform pre-notification updates ...

			// ... broadcast notification to observers ...
			this.NotifyChange ();

			// ... perform post-notification updates ...
			this.ApplyDefaultRules();

			this.ResumeUpdate ();
		}

		/// <summary>
		/// assign money value to this property. Do not apply property change rules
		/// to set default values for other properties since we are in the process
		/// of explicitly modifying another property.
		/// </summary>
		public void SetMoneyValue(int value)
		{
			this.SuppressUpdate ();

			// suppress old value
			this.ResetValues ();

			// affect new value
			_intValue = value;
			// IntValue and MoneyValue read the same field, so StoredDataType is the only way to
			// tell which setter was used.
			_containsValue = true;
			_storedDataType = STOREDDATA_MONEY;

			// the property is no longer a default resulting from propagation or
			// rule (it is explicit)
			this.ResetDefault ();

			// broadcast modification notification :
			// ... perform pre-notification updates ...

		 	// ... broadcast notification to observers ...
			this.NotifyChange ();

			// ... perform post-notification updates ...
			this.ApplyDefaultRules();

			this.ResumeUpdate ();
		}

		/// <summary>
		/// assign string value to this property. Do not apply property change rules
		/// to set default values for other properties since we are in the process
		/// of explicitly modifying another property.
		/// </summary>
		public void SetStringValue(String value)
		{
			// check the validity of the value
			if ((_pdef != null) 
				&& !_pdef.IsAllowedValue (value)
				&& !VALUE_UNKNOWN.Equals(value) 
				&& !VALUE_ABSENT.Equals(value))
			{
				// A rejected value is only logged. Returning before SuppressUpdate leaves the
				// owner's suppression state untouched. Without a definition any string is
				// accepted; "unknown" and "absent" are always accepted.
				Console.WriteLine ("Error: value '" + value + "' not allowed for property " + _type);
				return;
			}

			this.SuppressUpdate ();

			// suppress old value
			this.ResetValues ();

			// affect new value
			_stringValue = value;
			_containsValue = true;
			_storedDataType = STOREDDATA_STRING;

			// the property is no longer a default resulting from propagation or
			// rule (it is explicit)
			this.ResetDefault ();

			// broadcast modification notification :
			// ... perform pre-notification updates ...

			// ... broadcast notification to observers ...
			this.NotifyChange ();

			// ... perform post-notification updates ...
			this.ApplyDefaultRules();

			this.ResumeUpdate ();
		}

		/// <summary>
		/// Clears only the reference storage. _intValue and _stringValue keep their old contents,
		/// and _storedDataType decides which one is read.
		/// </summary>
		private void ResetValues()
		{
			_certainPlf = null;
			_yUncertainPlf = null;
			_uncertainPlf = null;
			_uncertaintyData = null;
		}

		/// <summary>
		/// Test if this property contains a value (stored in getValue method).
		/// </summary>
		public bool ContainsValue()
		{
			return _containsValue;
		}

		/// <summary>
		/// Returns the value type used in interface to this property.
		/// </summary>
		public int DataType
		{
			get { return _dataType; }
		}

		/// <summary>
		/// Returns the value type used for storage inside this property.
		/// </summary>
		public int StoredDataType
		{
			get { return _storedDataType; }
		}

		/// <summary>
		/// Returns the integer value of this property or 0 if not defined.
		/// </summary>
		public int IntValue
		{
			// After a PLF or string setter, this may still hold an earlier int, so check
			// StoredDataType first.
			get { return _intValue; }
		}

		/// <summary>
		/// Returns the money value of this property or 0 if not defined.
		/// </summary>
		public int MoneyValue
		{
			get { return _intValue; }
		}

		/// <summary>
		/// Returns string representation of this property, regardless of storage type.
		/// </summary>
		public String StringValue
		{
			get 
			{
				// PLF and uncertainty storage yield null here; ToString gives their XML form.
				switch (_storedDataType)
				{
					case STOREDDATA_STRING:
						return _stringValue;
					
					case STOREDDATA_INT:
						return _intValue.ToString();
						
					case STOREDDATA_MONEY:
						return _intValue.ToString();
						
					default:
						    return null;
				}
			}
		}
		
		/// <summary>
		/// Returns a string representation of this property for debugging purposes.
		/// </summary>
		public override String ToString()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement elem = null;

			// Every setter clears the other reference fields first, so at most one of these is
			// non-null. If none is set, the scalar value is returned instead.
			if (_certainPlf != null) 
			{ 
				elem = SpaceTimeDataAdapterImpl.CreateLinearFunctionElement (_certainPlf, doc);
			} 
			else if (_yUncertainPlf != null) 
			{ 
				elem = SpaceTimeDataAdapterImpl.CreateLinearFunctionElement (_yUncertainPlf, doc);
			} 
			else if (_uncertainPlf != null) 
			{ 
				elem = SpaceTimeDataAdapterImpl.CreateLinearFunctionElement (_uncertainPlf, doc);
			} 
			else if (_uncertaintyData != null) 
			{ 
				elem = SpaceTimeDataAdapterImpl.CreateUncertaintyElem(_uncertaintyData, doc);
			} 

			if (elem != null)
			{
				return elem.OuterXml;
			}

			switch (_storedDataType)
			{
				case STOREDDATA_STRING:
					return _stringValue;
					
				case STOREDDATA_INT:
					return _intValue.ToString();
						
				case STOREDDATA_MONEY:
					return _intValue.ToString();
						
				default:
					return null;
			}
		}

		/// <summary>
		/// Returns the type of this property.  This only makes sense for local properties.
		/// The type is the id of the property.
		/// </summary>
		public String PropertyType
		{
			get { return _type; }
			set { _type = value; }
		}

		//-------------------------------------------------
		// Other private methods
		//-------------------------------------------------

		/// <summary>
		/// apply the appropriate rule that sets the default value for properties that
		/// depends upon the value settled for this property.
		/// ApplyDefaultRule for the associated node may result in recursive evaluation
		/// of rules, depending upon the depth of any inherited properties...
		/// </summary>
		private void ApplyDefaultRules()
		{
			// do not reset derived properties
			if ( _isDerived || _ignoreRules || _isDefault || _type.Equals ("shownInGui")) {return;}

			// Rules run only for explicit, non-derived properties. Values produced by rules are
			// default and do not restart evaluation, which keeps rule evaluation from feeding
			// itself; the cost-related types are excluded through _ignoreRules for the same
			// reason.
			if (_ownerNode != null)
			{
				// only node properties are subject to rules
				if (_ownerType == OWNER_NODE) { _ownerNode.ApplyDefaultRules();}
			}
		}
	}
}

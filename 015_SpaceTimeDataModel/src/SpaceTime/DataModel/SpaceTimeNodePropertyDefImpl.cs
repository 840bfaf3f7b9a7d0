/*
 * Holds the fixed definition of a property: its id, type, label, category, visibility,
 * editability, service category and an optional list of allowed values. The constructor sets all
 * of them once, and the getters only read them. IsAllowedValue checks a candidate value against
 * that list, and IsConference tests the category.
 */
using System;

namespace SpaceTime.DataModel
{
	/// <summary>Represents the static definition attributes of a property.</summary>
	public class SpaceTimeNodePropertyDefImpl : MarshalByRefObject, SpaceTimeNodePropertyDef, Ch.Elca.Iiop.Idl.IIdlEntity
    {
		private string _id;
		private string _type;
		private string _label;
		private string _category;
		private bool _isHidden;
		private string _serviceCategory;
		private string _isEditable;
		private string[] _allowedValues;

		public string Id {
			get { return _id; }
		}
		public string Type {
			get { return _type; }
		}
		public string Label {
			get { return _label; }
		}
		public string Category {
			get { return _category; }
		}
		public bool IsHidden {
			get { return _isHidden; }
		}
		/// <summary>
		/// The match is exact and case-sensitive, and a null category returns false rather than
		/// throwing.
		/// </summary>
		public bool IsConference() {
			return "Conference".Equals(_category);
		}
		public string IsEditable {
			get { return _isEditable; }
		}
        public string ServiceCategory
        {
            get { return _serviceCategory; }
        }

		/// <summary>Returns the allowed values as a string array.</summary>
		public string[] GetAllowedValues() {
			return _allowedValues;
		}

		/// <summary>
		/// A null list means no restriction, so every value passes. Otherwise the match is exact
		/// and case-sensitive: with {"Yes","No"}, the value "yes" returns false. An empty array
		/// rejects every value.
		/// </summary>
		public bool IsAllowedValue(string val) {
			if (_allowedValues == null)
				return true;

			foreach (string allowedVal in _allowedValues)
				if (allowedVal.Equals(val))
					return true;
			return false;
		}

		/// <summary>Creates a new property definition instance.</summary>
		public SpaceTimeNodePropertyDefImpl(string id, string type, string label,
			string category, bool isHidden, string isEditable, string serviceCategory, string[] allowedValues) {
			
			_id= id;
			_type= type;
			_label= label;
			_category= category;
			_isHidden= isHidden;
			_isEditable= isEditable;
			_serviceCategory= serviceCategory;
			_allowedValues = allowedValues;
		}
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}

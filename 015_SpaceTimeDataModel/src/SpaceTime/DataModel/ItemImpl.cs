/*
 * Holds one item of an uncertainty distribution: a probability weight and low, high and nominal
 * values kept as strings, with Low and High changeable only inside the assembly.
 */
namespace SpaceTime.DataModel
{
	/// <summary>
	/// Summary description for ItemImpl.
	/// </summary>
	public class ItemImpl : Item
	{
		public ItemImpl ()
		{
		}

		/// <summary>
		/// No value is checked here, so null or non-numeric low and high strings are stored as
		/// given.
		/// </summary>
		public ItemImpl (float uncertainty, string low, string high, string nominal)
		{
			m__uncertainty = uncertainty;
			m__low = low;
			m__high = high;
			m__nominal = nominal;
		}

		public override float Uncertainty { get { return m__uncertainty; } }

		public override string Low {get { return m__low; } }

		internal void SetLow (string value) {m__low = value; }

		public override string High { get { return m__high; } }

		internal void SetHigh (string value) {m__high = value; }

		public override string Nominal { get { return m__nominal; } }
	}
}

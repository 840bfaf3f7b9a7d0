using System;
using System.Collections;

namespace SpaceTime.DataModel
{
	/// <summary>
	/// Summary description for UPDImpl.
	/// </summary>
	public class UncertaintyDistributionDataImpl : UncertaintyDistributionData
	{
		/// <summary>
		/// Constructs a new for an empty UPD.
		/// </summary>
		public UncertaintyDistributionDataImpl ()
		{
		}

		/// <summary>
		/// Constructs a new UPD containing items from given arraylist.
		/// </summary>
		public UncertaintyDistributionDataImpl (ArrayList items)
		{
			// Each element must be an Item, or the cast throws InvalidCastException. The items are
			// copied into a new array, so later changes to the list do not reach this object.
			m__items = new Item [items.Count];
			for (int i=0; i<items.Count; i++) {m__items [i] = (Item) items [i];}
		}

		/// <summary>
		/// Constructs a degenerated UPD with an item containing only a single nominal value.
		/// </summary>
		public UncertaintyDistributionDataImpl (String value)
		{
			m__items = new Item [1];
			// Low and High both hold the value, with uncertainty 1 and no nominal. This is exactly
			// the shape IsSingular accepts.
			m__items [0] = new ItemImpl (1, value, value, null);
		}

		/// <summary>
		/// Returns true if this UPD contains a single nominal value
		/// with an uncertainty prob of 1
		/// </summary>
		public override bool IsSingular ()
		{
			if (Size () == 1) 
			{ 
				Item item = GetItem (0);

				// High is tested for null first, so an item carrying only a nominal value is never
				// singular.
				if (item.High != null && item.High.Equals (item.Low) && item.Uncertainty == 1)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns the size of this UPD.
		/// </summary>
		public override int Size ()
		{
			return m__items.Length;
		}

		/// <summary>
		/// Returns item at given index.
		/// </summary>
		public override Item GetItem (int index)
		{
			return m__items [index];
		}

		/// <summary>
		/// Returns a string representation of the range of this UPD.
		/// If no range values stored, it just computes concatenation of
		/// non-null nominal field among items.
		/// </summary>
		public override string GetRangeString ()
		{
			if (m__items.Length == 0) { return "";}

			float max = 0;
			float min = 0;
			string outputString;
            
			// Only the first item decides between the nominal form and the range form, so all
			// items are expected to use the same form.
			if (m__items [0].Low == null || m__items[0].High == null) // case of single Nominal values
			{ 
				outputString = "";
				foreach (Item item in m__items)
				{ 
					if (item.Nominal != null) { outputString += item.Nominal + ", ";}
				}
				if (outputString.Length > 1) 
				{
					return outputString.Substring (0, outputString.Length - 2); // cut final ', '
				}
				else
				{
					// no Nominal values provided
					return "uncertain";
				}
			}

			// If not single nominal value, min max are computed :
			try 
			{
				if (m__items.Length > 0) 
				{
					max = float.Parse (m__items [0].High);
					min = float.Parse (m__items [0].Low);
				}
				foreach (Item item in m__items)
				{
					max = Math.Max (float.Parse (item.High), max);
					min = Math.Min (float.Parse (item.Low), min);
				}
				// Example: ranges 10.7-20 and 5-30.9 give "5 - 30", because the int cast
				// truncates.
				outputString = "" + (int) min + " - " + (int) max;     
			} 
			catch (System.Exception) // Parse exceptions
			{
				// One unparsable Low or High yields an empty string rather than a partial range.
				outputString = "";
			}

			return outputString;
		}

		/// <summary>
		/// Returns the average of the UP.
		/// </summary>
		public override float GetAverage ()
		{
			if (m__items.Length == 0) { return 0;}

			try 
			{
				float integral = 0;
				foreach (Item item in m__items)
				{
					float hh = 0;
					float ll = 0;
					hh = float.Parse (item.High);
					ll = float.Parse (item.Low);

					// Each interval adds its midpoint weighted by Uncertainty. For example, (0.5,
					// 0-10) and (0.5, 10-20) give 2.5 + 7.5 = 10. The result is a mean only when
					// the weights sum to 1.
					integral += item.Uncertainty * (ll + hh) / 2;
				}

				return integral;
			} 
			catch (System.Exception) // Parse exceptions
			{
				// One unparsable item makes the whole average 0.
				return 0;
			}
		}

		/// <summary>
		/// Returns the min value of the UP.
		/// </summary>
		public override float GetMin ()
		{
			// 0 is returned for an empty list or a parse failure, so it cannot be told apart from
			// a real minimum of 0.
			if (m__items.Length == 0) { return 0;}

			float smallest = 0;

			try 
			{
				smallest = float.Parse (m__items [0].Low);
				foreach (Item item in m__items)
				{
					smallest = Math.Min(smallest, float.Parse (item.Low));
				}
			} 
			catch (System.Exception) // Parse exceptions
			{
				return 0;
			}

			return smallest;
		}

		/// <summary>
		/// Returns the max value of the UP.
		/// </summary>
		public override float GetMax ()
		{
			if (m__items.Length == 0) { return 0;}

			float highest = 0;
            
			try 
			{
				highest = float.Parse (m__items [0].High);
				foreach (Item item in m__items)
				{
					highest = Math.Max(highest, float.Parse (item.High));
				}
			} 
			catch (System.Exception) // Parse exceptions
			{
				return 0;
			}

			return highest;
		}

		/// <summary>
		/// Returns a new distribution and leaves this one unchanged. Example: Low "2" and High "4"
		/// times 1.5 give "3" and "6". Uncertainty and nominal are copied as they are.
		/// </summary>
		public UncertaintyDistributionData MultiplyBy (double val)
		{
			ArrayList _items = new ArrayList ();

			if (m__items != null)
			{
				for (int i=0; i<m__items.Length; i++)
				{
					string low = m__items [i].Low;
					string high = m__items [i].High;
					float uncertainty = m__items [i].Uncertainty;
					String nominal = m__items [i].Nominal;
			
					// A bound that does not parse, such as null or text, is kept as it was.
					try {high = ((double.Parse (m__items [i].High)) * val).ToString();} 
					catch (System.Exception) {} // no change to string value
			
					try {low = ((double.Parse (m__items [i].Low)) * val).ToString();} 
					catch (System.Exception) {} // no change to string value

					_items.Add (new ItemImpl (uncertainty, low, high, nominal));
				}
			}

			return new UncertaintyDistributionDataImpl (_items);
		}
	}
}

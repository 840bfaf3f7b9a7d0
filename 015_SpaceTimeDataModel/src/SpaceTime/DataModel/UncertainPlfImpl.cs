/*
 * Holds a set of PLFs uncertain on y, each paired with a probability, copied from two parallel
 * ArrayLists into arrays read by the same index.
 */
using System;
using System.Collections;

namespace SpaceTime.DataModel
{
	public class UncertainPlfImpl : UncertainPlf
	{
		public UncertainPlfImpl ()
		{
			m__probs = null;
			m__plfs = null;
		}

		public UncertainPlfImpl (ArrayList probs, ArrayList plfs)
		{
			if ((probs.Count != plfs.Count) || (probs.Count == 0)) // check size
			{
				m__probs = null;
				m__plfs = null;
				Console.WriteLine ("Wrong arument passed to UncertainPlfImpl constructor");
			}

			m__probs = new float [probs.Count];
			m__plfs = new YUncertainPlf [probs.Count];
			for (int i=0; i<probs.Count; i++)
			{
				// Each probs entry must be a boxed float, because unboxing to float fails on any
				// other boxed type, such as double.
				m__probs [i] = (float) probs [i];
				m__plfs [i] = (YUncertainPlf) plfs [i];
			}
		}

		public override int Size()
		{
			return m__probs.Length;
		}

		public override YUncertainPlf GetItem (int index)
		{
			return m__plfs [index];
		}

		public override float GetItemProb (int index)
		{
			return m__probs [index];
		}
	}
}

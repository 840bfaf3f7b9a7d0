/*
 * Stores a piecewise-linear function whose y values are uncertainty distributions, as parallel
 * arrays of x points and distributions. When every distribution is singular, it can flatten itself
 * into a CertainPlf.
 */
using System;
using System.Collections;

namespace SpaceTime.DataModel
{
	public class YUncertainPlfImpl : YUncertainPlf
	{
		public YUncertainPlfImpl()
		{
			m__xPoints = null;
			m__yPuds = null;
		}

		public YUncertainPlfImpl(ArrayList xPoints, ArrayList yPuds)
		{
			if (xPoints.Count != yPuds.Count || xPoints.Count == 0)
				{
					m__xPoints = null;
					m__yPuds = null;
					Console.WriteLine("Wrong arument passed to YUncertainPlfImpl constructor");
				}

			m__xPoints = new double[xPoints.Count];
			m__yPuds   = new SpaceTime.DataModel.UncertaintyDistributionData[xPoints.Count];

			for (int i = 0; i < xPoints.Count; i++)
			{
				m__xPoints[i] = (double)xPoints[i];
				m__yPuds[i] = (UncertaintyDistributionData)yPuds[i];
			}
		}

		override public int Size() 
		{
			return m__xPoints == null ? 0 : m__xPoints.Length;
		}

		override public double GetX(int index) 
		{
			return m__xPoints[index];
		}

		override public UncertaintyDistributionData GetY(int index) 
		{
			return m__yPuds[index];
		}

		/// <summary>
		/// Treats a function with no data as certain. Otherwise it is certain only if every
		/// distribution is singular.
		/// </summary>
		public bool isCertain()
		{
			if (m__yPuds == null)
				return true;
			foreach (UncertaintyDistributionData ud in m__yPuds)
			{
				if ( !ud.IsSingular())
					return false;
			}
			return true;
		}

		/// <summary>
		/// Builds a flat list alternating x and y, e.g. points at x=0 and x=5 give [0, y0, 5, y1],
		/// with each y parsed from the Low string of the distribution's first item. Returns null
		/// when any point is uncertain.
		/// </summary>
		public CertainPlf ConvertToCertainPlf()
		{
			if (isCertain())
			{
				ArrayList plfArray = new ArrayList();
				for (int i = 0; i < Size(); i++)
				{
					double xValue = GetX(i);
					Item urd = GetY(i).GetItem(0);
					double yValue = Double.Parse(urd.Low);

					plfArray.Add(xValue);
					plfArray.Add(yValue);
				}
				return new CertainPlfImpl(plfArray);
			}
			else
				return null;
		}

	}
}

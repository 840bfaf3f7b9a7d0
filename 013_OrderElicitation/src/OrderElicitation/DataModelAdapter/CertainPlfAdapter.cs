/*
 * Exposes a data-model CertainPlf through the CertainPlfInfo interface by forwarding each point
 * lookup, interpolated lookup and size query unchanged to the wrapped object.
 */
using System;
using SpaceTime.DataModel;

using OrderElicitation;
using CertainPlfInfo = OrderElicitation.CertainPlfInfo;

namespace OrderElicitation.DataModelAdapter
{
	public class CertainPlfAdapter : CertainPlfInfo
	{
		public CertainPlf plf;
		public CertainPlfAdapter(CertainPlf plf)
		{
			this.plf = plf; if (plf == null) throw new Exception("PLF is null");
		}
		public double getX(int ix)
		{
			return plf.GetX(ix);
		}
		public double getY(int ix)
		{
			return plf.GetY(ix);
		}
		public double getYatX(double x)
		{
			return plf.GetYatX(x);
		}
		public int Size
		{
			get
			{
				return plf.Size();
			}
		}
	}
}

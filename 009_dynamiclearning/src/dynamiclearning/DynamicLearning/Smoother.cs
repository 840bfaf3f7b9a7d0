using SpaceTime.DataModel;
using System.Defaults.Rules.Data;

namespace DynamicLearning
{
    public abstract class Smoother
	{
		public abstract PUD smooth(PUD d, int smoothingConstant);
	}
}

/*
 * Base type that smooths a distribution under an integer constant.
 */
using SpaceTime.DataModel;

namespace DynamicLearning
{
    public abstract class Smoother
	{
		public abstract PUD smooth(PUD d, int smoothingConstant);
	}
}

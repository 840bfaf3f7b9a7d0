/*
 * Smoother that returns its input unchanged and ignores the constant.
 */
namespace DynamicLearning
{
	public class TrivialSmoother : Smoother
	{
		public override PUD smooth(PUD d, int smoothingConstant)
		{
			return d;
		}
	}
}

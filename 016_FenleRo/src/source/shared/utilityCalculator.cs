namespace SpaceTimeMain
{
	class UtilityCalculator
	{
        public UtilityCalculator()
        {
        }
	}
}

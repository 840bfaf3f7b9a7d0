// Rule functions named by event.rul: DefaultRuleApplication compiles this file at run time and calls
// its public static methods by name, with string arguments.
namespace SpaceTimeRules
{
	public class RuleFunctions
	{
		// seats for an attendance, with ten percent to spare
		public static string withSpare(string attendance)
		{
			return System.Math.Ceiling(double.Parse(attendance, System.Globalization.CultureInfo.InvariantCulture) * 1.1).ToString();
		}
	}
}

/*
 * Reads a function's indexed points, their count, and its value at x.
 */
namespace OrderElicitation
{
	public interface CertainPlfInfo
	{
		double getX(int ix);
		double getY(int ix);
		double getYatX(double x);
		int Size { get; }
	}
}

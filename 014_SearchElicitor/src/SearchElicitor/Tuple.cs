using System;

namespace SearchElicitor
{

	///
	/// Simple custom Tuple class. We include in case a user of the library is using an old version of .NET
	/// .NET 4.0 provides their own generic Tuple class.
	///
	public class Tuple
	{
		public double first = 0;
		public double second = 0;
		public Tuple()
		{
		}
		public Tuple(double a, double b){
			first = a;
			second = b;
		}
		
		public override bool Equals(object a){
			Tuple other = (Tuple)a;
			if (other.first == this.first && other.second == this.second){
				return true;
			}
			return false;
		}
	}
}

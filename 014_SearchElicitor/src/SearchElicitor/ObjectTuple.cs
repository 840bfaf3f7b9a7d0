/*
 * Holds pairs of arbitrary objects and supplies non-generic comparers that sort these pairs, or
 * Tuple pairs, in ascending order by one numeric field each; ties keep no defined order.
 */
using System;
using System.Collections;

namespace SearchElicitor{
	public class ObjectTuple
	{
		public object first = null;
		public object second = null;
		public ObjectTuple()
		{
		}
		public ObjectTuple(Object a, Object b){
			first = a;
			second = b;
		}
		
		public override bool Equals(object a){
			ObjectTuple other = (ObjectTuple)a;
			// On object fields == compares references, so two separately boxed doubles of equal
			// value make this false.
			if (other.first == this.first && other.second == this.second){
				return true;
			}
			return false;
		}
	}
	internal class TupleSort : IComparer{
		public int Compare(object x, object y){
			Tuple xx = (Tuple) x;
			Tuple yy = (Tuple) y;
			int c = xx.first.CompareTo(yy.first);
			return c;
		}
	}
	
	internal class SecondNumberObjectTupleSort : IComparer{
		public int Compare(object x, object y){
			ObjectTuple xx = (ObjectTuple) x;
			ObjectTuple yy = (ObjectTuple) y;
			// Unboxing needs second to hold a boxed double exactly; a boxed int throws
			// InvalidCastException.
			double ttx = (double)xx.second;
			double tty = (double)yy.second;
			int c = ttx.CompareTo(tty);
			return c;
		}
	}
	
	internal class TupleInObjectTupleSort : IComparer{
		public int Compare(object x, object y){
			ObjectTuple xx = (ObjectTuple) x;
			ObjectTuple yy = (ObjectTuple) y;
			// Sorting goes by the first number of the Tuple stored in first, so both second
			// numbers and the outer second are ignored.
			Tuple ttx = (Tuple)xx.first;
			Tuple tty = (Tuple)yy.first;
			int c = ttx.first.CompareTo(tty.first);
			return c;
		}
	}
	internal class TupleInTupleSort : IComparer{
		public int Compare(object x, object y){
			Tuple xx = (Tuple)x;
			Tuple yy = (Tuple)y;
			double ttx = (double)xx.first;
			double tty = (double)yy.first;
			int c = ttx.CompareTo(tty);
			return c;
		}
	}
}

/*
 * Times intervals between tick and tock, summing the milliseconds per instance and in a static
 * total shared by all instances, and prints averages to stderr.
 */
using System;
namespace DynamicLearning
{
	public class TickTock
	{
        public DateTime intervalStart;
		private string label = null;
		public static int grandTotal = 0;
        private double p = 0.0;
        Random r = new Random();
		public TickTock(string label)
		{
			this.label = label;
		}
		public TickTock(string label, double p)
		{
            this.label = label;
            this.p = p;
		}
		public int total = 0;
		public int ticks = 0;
		public void tick()
		{
            this.intervalStart = DateTime.Now;
		}
		public void tock()
		{
            DateTime now = DateTime.Now;
            int ms = (now - this.intervalStart).Milliseconds;
			this.total += ms;
			TickTock.grandTotal += ms;
			// When p is above 0, each tock dumps with probability p, so p of 0.01 dumps about once
			// per hundred calls.
			if (this.p > 0 && r.NextDouble() < p)
			{
				this.dump();
			}
			this.ticks++;
		}
		public void dump()
		{
			string text = "";
			if (this.label != null)
			{
				text = this.label + ": ";
			}
			// With zero ticks the double division yields NaN or Infinity rather than throwing.
			double num = 1.0 * ((double)this.total) / (1.0 * ((double)this.ticks));
			Console.Error.WriteLine(text + this.total + " / " + this.ticks + " = " + num);
			Console.Error.WriteLine("TOTAL: " + TickTock.grandTotal);
		}
	}
}

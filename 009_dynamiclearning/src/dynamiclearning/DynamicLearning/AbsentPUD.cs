/*
 * Shared singleton for a value known to be absent. It has no pieces and an absent weight of 1 over
 * a divisor of 1, and it writes that same state into any approximation target.
 */
namespace DynamicLearning
{
    public sealed class AbsentPUD : ArrayPUD
    {
        private static readonly AbsentPUD instance = new AbsentPUD();

        static AbsentPUD() { }
        private AbsentPUD() : base(0) {
            this.absentProb = 1;
            this.divisor = 1;
        }

        public static AbsentPUD Instance
        {
            get { return instance; }
        }

        protected override double approximateInto(ArrayPUD p)
        {
            p.absentProb = 1;
            p.divisor = 1;
            return 0d;
        }
    }
}

/*
 * Shared singleton for an unknown value, with no pieces, zero divisor and zero absent weight, so
 * conform maps it back to Unknown. Approximating it leaves the target untouched. Two parameterless
 * exception types follow.
 */
using System;

namespace DynamicLearning
{
    public sealed class UnknownPUD : ArrayPUD
    {
        private static readonly UnknownPUD instance = new UnknownPUD();

        static UnknownPUD() { }
        private UnknownPUD() : base(0) {}

        public static UnknownPUD Instance
        {
            get { return instance; }
        }
        protected override double approximateInto(ArrayPUD p)
        {
            return 0d;
        }
    }

    // Exceptions
    public class AbsentPUDException : System.Exception
    {
        public AbsentPUDException(){}
    }
    public class UnknownPUDException : System.Exception
    {
        public UnknownPUDException() { }
    } 
}

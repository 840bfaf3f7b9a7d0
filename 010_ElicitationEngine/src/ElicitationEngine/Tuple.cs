/*
 * Defines a pair of doubles and a pair of objects with field-by-field equality, plus non-generic
 * comparers that order such pairs by one of their parts for sorts taking
 * System.Collections.IComparer.
 */
using System;
using System.Collections.Generic;

namespace ElicitationEngine
{
    public class Tuple
    {
        public double first = 0.0;
        public double second = 0.0;

        public Tuple()
        {
        }

        public Tuple(double a, double b)
        {
            first = a;
            second = b;
        }

        public override bool Equals(object a)
        {
            // The argument must be a Tuple: another type throws InvalidCastException, and null
            // throws NullReferenceException on the field read.
            Tuple b = (Tuple)a;
            if (b.first == first && b.second == second)
            {
                return true;
            }
            return false;
        }

    }
    public class ObjectTuple
    {
        public object first;
        public object second;

        public ObjectTuple()
        {
        }

        public ObjectTuple(object a, object b)
        {
            first = a;
            second = b;
        }

        public override bool Equals(object a)
        {
            // == on object fields compares references, so two separately boxed 1.0 values make the
            // tuples unequal.
            ObjectTuple b = (ObjectTuple)a;
            if (b.first == first && b.second == second)
            {
                return true;
            }
            return false;
        }

    }

    class TupleSort : System.Collections.IComparer
    {
        public int Compare(Object x, Object y)
        {
            Tuple tx = (Tuple)x;
            Tuple ty = (Tuple)y;
            // Sorts ascending by first and ignores second, so (1, 9) and (1, 2) compare equal.
            return (tx.first).CompareTo(ty.first);
        }
    }
    class SecondNumberObjectTupleSort : System.Collections.IComparer
    {
        public int Compare(Object x, Object y)
        {
            ObjectTuple tx = (ObjectTuple)x;
            ObjectTuple ty = (ObjectTuple)y;
            // Both seconds must be boxed doubles for the unboxing casts; comparing y to x sorts
            // descending, so seconds 0.2 and 0.9 put 0.9 first.
            double xvar = (double)tx.second;
            return ((double)ty.second).CompareTo(xvar);
        }
    }
    class TupleInObjectTupleSort : System.Collections.IComparer
    {
        public int Compare(Object x, Object y)
        {
            ObjectTuple tx = (ObjectTuple)x;
            ObjectTuple ty = (ObjectTuple)y;
            // Each first must hold a Tuple; order is ascending by that inner Tuple's first.
            Tuple realX = (Tuple)tx.first;
            Tuple realY = (Tuple)ty.first;
            return (realX.first).CompareTo(realY.first);
        }
    }
    class TupleInTupleSort : System.Collections.IComparer
    {
        public int Compare(Object x, Object y)
        {
            Tuple realX = (Tuple)x;
            Tuple realY = (Tuple)y;
            double tx = (double)realX.first;
            double ty = (double)realY.first;
            return tx.CompareTo(ty);
        }
    }

}

/*
 * Stores a list of boxed doubles as a vector for Euclidean distance; a null or empty list leaves
 * it without values.
 */
using System;

namespace SpaceTime.DataModel {

  public class FeatureVector
  {
    private double[] _vector = null;

    public FeatureVector(System.Collections.ArrayList vals)
    {
      if(vals != null && vals.Count > 0){
	_vector = new double[vals.Count];
	vals.CopyTo(_vector);
      }
    }

    public static double Distance(FeatureVector v1, FeatureVector v2)
    {
      double d = 0.0;
      // Runs over v1's length; (0,0) to (3,4) gives 5.
      for(int i = 0; i < v1._vector.Length; i++) {
	d = d + (v1._vector[i]-v2._vector[i])*(v1._vector[i]-v2._vector[i]);
      }      
      return System.Math.Sqrt(d);
    }

    public double DistanceTo(FeatureVector v)
    {
      return FeatureVector.Distance(this, v);
    }
  }
}

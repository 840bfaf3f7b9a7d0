/*
 * Groups ClusterElements, each pairing any object with a FeatureVector, into lists whose vectors
 * lie at distance exactly zero from the list's first element.
 */
namespace SpaceTime.DataModel {
  public class ClusterElement
  {

    private object _obj;
    private FeatureVector _features;

    public ClusterElement(object obj, FeatureVector features)
    {
      _obj = obj;
      _features = features;
    }

    public static double Distance(ClusterElement e1, ClusterElement e2)
    {
      return e1._features.DistanceTo(e2._features);
    }

    public double DistanceTo(ClusterElement e)
    {
      return _features.DistanceTo(e._features);
    }

    public object GetObject()
    {
      return _obj;
    }
  }

  public class Clusterizer
  {
    /// <summary>
    /// Each remaining element seeds a cluster and takes every later one equal to it, nulling used
    /// slots so the caller's list ends up empty. Example: A, B, A' with A equal to A' gives [[A,
    /// A'], [B]]; singletons are kept, and null input returns null.
    /// </summary>
    public static System.Collections.ArrayList Cluster(System.Collections.ArrayList objects)
    {
      if(objects == null){
	return null;
      }

      System.Collections.ArrayList clusters = new System.Collections.ArrayList();
      int countAll = objects.Count;

      for(int i = 0; i < countAll; i++){
	if(objects[i] != null){
	  ClusterElement e = (ClusterElement)objects[i];
	  System.Collections.ArrayList cluster = new System.Collections.ArrayList();
	  cluster.Add(e);
	  objects[i] = null;
	  for(int j = i + 1; j < countAll; j++){
	    if(objects[j] != null)
	      {
		ClusterElement e1 = (ClusterElement)objects[j];
		double d = e.DistanceTo(e1);
		if (d == 0) {
		  cluster.Add(e1);
		  objects[j] = null;
		}
	      }
	  }
	  clusters.Add(cluster);
	}
      }
      return clusters;
    }
  }
}

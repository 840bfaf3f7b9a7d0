/*
 * Converts probability distributions and piecewise-linear functions between the wrapper types from
 * the imported libraries and the SpaceTime data-model interfaces, with one Convert overload per
 * direction. Distributions are mapped item by item, and interval bounds are written out as strings
 * and parsed back as doubles. Certain and y-uncertain functions coming from wrappers are
 * serialized to XML and loaded by SpaceTimeDataAdapterImpl. The reverse direction rebuilds the
 * wrapper point by point.
 */
using Numeric_PUDW;
using PLFunctionW;
using IntervalW;
using System.Collections;

namespace SpaceTime.DataModel {
	public class MathObjectConverter {
	
		public static UncertaintyDistributionData
	 	    Convert( RealPUDW pud) {
		       	// Each probability is narrowed to float here, so any digits beyond float precision
		       	// are lost before the value can come back through the reverse conversion.
		       	ArrayList/*Item*/ l = new ArrayList();
			for (int p=0; p<pud.Size(); p++) {
		            Item item = 
			         new ItemImpl((float)pud.GetProb(p),
				           pud.GetLowerBound(p).ToString(),
				           pud.GetUpperBound(p).ToString(),null);
			    l.Add(item); 
			}
		  	return new UncertaintyDistributionDataImpl(l);
		   }
		   
		public static RealPUDW
	 	    Convert(UncertaintyDistributionData pud) {
		       	ArrayList/*RealPUDW._PUD*/ l = new ArrayList();
			for (int p=0; p<pud.Size(); p++) {
			    Item item = pud.GetItem(p);
			    // Bounds must be text that parses as a double: double.Parse throws FormatException
			    // on other text and ArgumentNullException on a null bound. It reads the current
			    // culture, which matches the ToString used by the opposite conversion when both
			    // run under the same culture.
			    RealIntervalW i = new RealIntervalW(
			           double.Parse( item.Low ),
			           double.Parse( item.High ),false);
			    RealPUDW._PUD puditem = new RealPUDW._PUD();
			    puditem.ri = i;
			    puditem.prob = item.Uncertainty;
			    l.Add(puditem);  
			}
		  	return new RealPUDW(l,false);
		   }

	    public static CertainPlf
		Convert(CertainPLFunctionW plf) {
	      return SpaceTimeDataAdapterImpl.LoadCertainPlf(plf.toXml().FirstChild);
	   	}
	
	    public static CertainPLFunctionW
		Convert(CertainPlf plf) {
	      CertainPLFunctionW result = new CertainPLFunctionW();
	      for (int k=0; k<plf.Size(); k++) {
		 double x = plf.GetX(k);
		 double y = plf.GetY(k);
		 result.addPoint(plf.GetX(k),plf.GetY(k));
	      }
	      return result;
	   	}

	    public static YUncertainPlf Convert(yUncertainPLFunctionW plf) {
	       	return SpaceTimeDataAdapterImpl.LoadYUncertainPlf(plf.toXml());
	    }
	
	    public static yUncertainPLFunctionW 
		Convert(YUncertainPlf plf) {
	      yUncertainPLFunctionW result =
		  new yUncertainPLFunctionW(	);
	      for (int k=0; k<plf.Size(); k++) {
		  result.addPoint(plf.GetX(k),Convert(plf.GetY(k)));
	      }
	       return result;
	   	}
	
	    public static UncertainPlf
		Convert(UncertainPLFunctionW plf) {
	      ArrayList probs = new ArrayList();
	      ArrayList plfs = new ArrayList();
	      for (int k=0; k<plf.Size(); k++) {
		 probs.Add(plf.GetProbAt(k));
		 plfs.Add(plf.GetFunctionAt(k));
	      }
	      return new UncertainPlfImpl(probs,plfs);
	   	}

	    public static UncertainPLFunctionW 
		Convert(UncertainPlf plf) {
	      UncertainPLFunctionW result =
		   new UncertainPLFunctionW();
	      for (int k=0; k<plf.Size(); k++) {
		   result.AddPLF(Convert(plf.GetItem(k)),plf.GetItemProb(k));
	      }
	       return result;
	   	}
 	}
}

/*
 * Intersects two step functions, availability intervals from avail and spans where pref stays at
 * 1. The result is a CertainPlf that steps up to 1 where both hold and back to 0 where either
 * ends. Points from both inputs are tagged, sorted by x and swept once.
 */
using System;
using System.Collections;

namespace SpaceTime.DataModel
{
	public class PlfUtils
	{
		public PlfUtils()
		{
		}

		public static CertainPlf IntersectAvailabilities(CertainPlf avail, CertainPlf pref){
			ArrayList list = new ArrayList();
			ArrayList points = new ArrayList();

			// Avail always as type 0
			for (int i=0; i<avail.Size()/2; i++){
				// Reads avail as consecutive point pairs, taking x from the even index and y from
				// the odd one. Each such point toggles type 0 during the sweep.
				double x = avail.GetX(2*i); double y = avail.GetY(2*i+1);
				points.Add(new Point(x,y,0)); 
			}		

			// Pref as type 1
			for (int i=0; i<pref.Size()-1; i++){
				double x0 = pref.GetX(i);   double y0 = pref.GetY(i);
				double x1 = pref.GetX(i+1); double y1 = pref.GetY(i+1); 				
				if (y0==1 && y1==1){
					points.Add(new Point(x0, 1, 1)); points.Add(new Point(x1, 0, 1)); 
				}			
			}

			// Unify and sort
			points.Sort();

			// Find intersection
			bool[] whichOne = {false, false};
			for (int i=0; i<points.Count; i++){
				bool before = whichOne[0] && whichOne[1];
				Point p     = (Point)points[i];
				whichOne[p.type] = !whichOne[p.type];
				bool after  = whichOne[0] && whichOne[1];		
				if (before!=after){
					if (after){
						list.Add(p.x); list.Add(0.0); list.Add(p.x); list.Add(1.0);
					} else {
						list.Add(p.x); list.Add(1.0); list.Add(p.x); list.Add(0.0);
					}		
				}   
			}		
			return new CertainPlfImpl(list);
		}

		public class Point : IComparable{
			public double x;
			public int type;
			public double value;
			public Point(double x, double value, int type){
				this.x = x; this.value = value; this.type = type;
			}
			/// <summary>
			/// Orders points by x. At equal x, a point whose value is not 1 comes first, so an
			/// interval that ends there closes before one starting there opens.
			/// </summary>
			public int CompareTo(object o){
				try{
					Point p = (Point)o;
					if (p.x>x) return -1;
					if (p.x==x) {
						if (p.value==value) return 0;
						if(p.value==1) return -1;else return +1;
					}
					return 1;            
				} catch (Exception){
					return 0;
				}
			}
		}	
	}
}

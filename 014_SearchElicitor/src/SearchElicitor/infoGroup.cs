namespace SearchElicitor
{
	///
	/// encapsulates all the data that a user request will be stored in.
	/// When someone passes information, it comes in the form of a string.
	/// The string must be parsed and this container is used to hold the 
	/// different pieces of that string.
	///
	public class infoGroup
	{
		public double low;
		public double high;
		public int importance;
		public int qOrder; //used to determine the order in which a request was made, used
		                    // for startCollection.
		public infoGroup(){
			low = 0;
			high = 0;
			importance = 0;
			qOrder = -1;
		}
		public infoGroup(double l, double h, int im, int order){
			low = l;
			high = h;
			importance = im;
			qOrder = order;
		}
	}
}

namespace SearchElicitor
{
	/// <summary>
	/// This struct completely encapsulates the data that is created by the <code>process_request</code> method of
	/// <code>SearchElicitorProtocol</code>. It's most important function is to hold all of the strings required for
	/// creating a question to ask a user.
	/// </summary>
	public class StringGroup
	{
		public string personToContact = "";
		public string assignmentID = "";
		public string roomID = "";
		public string preference = "";
		public string attrib = "";
		public string userWeight = "";
		public string preferenceWeight = "";
		public string requestWeight = "";
		
		/// <summary>
		/// Holds the encoding for the type of question that is being asked. Currently, we specify three question types
		/// <ul>
		///	<li>0: Opendomain</li>
		/// <li>1: Binomial</li>
		/// <li>2: Slider</li>
		///	</ul>
		/// <code>openDomain</code> is legacy and is no longer asked.
		///
		/// binomial asks a user to select one of two titles. slider asks the user to select a point underneath a slider.
		/// </summary>
		public string questionType = "";
		public StringGroup(){}
		
		/// <summary>
		/// Constructs a string group from all of the fields (just convenience).
		/// </summary>
		public StringGroup(string a, string b, string c, string d, string e, string f, string g, string h, string q){
			this.personToContact = a;
			this.assignmentID = b;
			this.roomID = c;
			this.preference = d;
			this.attrib = e;
			this.userWeight = f;
			this.preferenceWeight = g;
			this.requestWeight = h;
			this.questionType = q;
		}
	}
}

/*
 * Groups nine text values, either all left empty or all filled in one positional call.
 */
namespace ElicitationEngine
{
    public class StringGroup
    {

        public StringGroup()
        {
        }


        public StringGroup(string a, string b, string c, string d, string e, string f, string g, string h, string q)
        {
            // Arguments fill fields by position in declaration order, with q going to
            // questionType; a null argument replaces the empty default with null.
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


        /// <summary>
        /// These empty-string initializers are what the parameterless constructor leaves in place.
        /// </summary>
        public string personToContact = "";
        public string assignmentID = "";                
        public string roomID = "";
        public string preference = "";
        public string attrib = "";
        public string userWeight = "";
        public string preferenceWeight = "";
        public string requestWeight = "";
        public string questionType = "";  
        
    }
}

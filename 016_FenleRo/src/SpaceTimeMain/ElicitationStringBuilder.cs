/*
 * Turns lines of an input file into readable question sentences and writes them both as plain text
 * and as an XML to-do list. Templates are loaded first and questions second, because each question
 * line is filled from a template already loaded. Each input line is then parsed into an
 * OldStringGroup and rendered with BuildSentence. Administrator and non-administrator wording are
 * kept in separate pairs of tables. In the templates and questions files these two groups are
 * separate sections, with the administrator section first and an empty line ending it.
 */
using System;
using System.Collections;
using System.IO;

namespace SpaceTimeMain
{
	partial class ElicitationStringBuilder
	{
		private string outputFile;
		private Hashtable admin_keyToSentence = new Hashtable();
		private Hashtable admin_temporaryTemplateHolder = new Hashtable();
		private Hashtable nonAdmin_keyToSentence = new Hashtable();
		private Hashtable nonAdmin_temporaryTemplateHolder = new Hashtable();

		/// <summary>
		/// Path for the XML to-do list; outputFile receives the plain sentences.
		/// </summary>
		private string outputXMLFile;
		
		
		//	admin_keyToSentence ::= ( QuestionType ( QuestionAttribute FilledTemplate ) )
		//	admin_temporaryTemplateHolder ::= ( QuestionType ( TemplateName Template ) )

		public ElicitationStringBuilder(string of, string oxf)
		{
			outputFile = of;
			outputXMLFile = oxf;
		}

		/// <summary>
		/// The order matters: readTemplates must run before buildKeyToSentence, and both must run
		/// before any sentence is built. Any exception thrown during the run is printed and stops
		/// the run without a rethrow.
		/// </summary>
		public void Build(string inputFile, string questionsFile, string templatesFile)
		{
			if( !File.Exists( inputFile ) ||  !File.Exists( questionsFile ) || !File.Exists( templatesFile ) )
			{
				Console.WriteLine( "ERROR: Files " + inputFile + ", " + questionsFile + ", " + templatesFile + " don't exist!" );
				return;
			}

			try
			{
				string[] filesArray = {inputFile, questionsFile, templatesFile};

				readTemplates(filesArray[2]);
				buildKeyToSentence(filesArray[1]);

				string s="";
				StreamReader sr = new StreamReader(filesArray[0]);
				ArrayList sentencesArray = new ArrayList();
				ArrayList stringGroups = new ArrayList();
				while((s=sr.ReadLine()) != null)
				{
					// stringGroups and sentencesArray grow in step, so index i in both refers to
					// input line i; writeToXMLFile depends on this pairing.
					OldStringGroup sg = BuildStringGroup(s);
					stringGroups.Add( sg );
					string sentence = BuildSentence(sg);
					sentencesArray.Add(sentence);
				}
				sr.Close();
				writeToFile(sentencesArray);
				writeToXMLFile(sentencesArray, stringGroups);
			}
			catch(Exception e)
			{
				Console.WriteLine( e.Message );
				Console.WriteLine( e.StackTrace );
			}
		}

		private void writeToXMLFile(ArrayList sentences, ArrayList sgs)
		{
			StreamWriter sw = new StreamWriter(outputXMLFile);
			sw.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
			sw.WriteLine("<todolist>");
			
			for( int i=0; i<sentences.Count; i++ )
			{
				OldStringGroup sg = (OldStringGroup) sgs[i];
				string str = (string) sentences[i];

				if( sg.personToContact != "" && sg.assignmentID != "" && sg.elicitValue != "" )
				{
					sw.WriteLine("<todo>");
					sw.WriteLine("<contactName>" + sg.personToContact + "</contactName>");
					sw.WriteLine("<requester>" + sg.personToContact + "</requester>");
					sw.WriteLine("<request>" + sg.assignmentID + "</request>");
					sw.WriteLine("<weight>" + sg.elicitValue + "</weight>");
					sw.WriteLine("<attribute>" + sg.attrib + "</attribute>");
					sw.WriteLine("<location>" + sg.roomID + "</location>");
					sw.WriteLine("<text>" + str + "</text>" );
					sw.WriteLine("<questionType>" + sg.questionType + "</questionType>" );
					sw.WriteLine("</todo>");
				}
			}

			sw.WriteLine("</todolist>");
			sw.Flush();
			sw.Close();
		}

		//Build a sentence from a string group
		private string BuildSentence(OldStringGroup sg)
		{
			string s= "";
			// The lookup falls back in three steps: the sentence for (questionType, attrib), then
			// the question type's "default", then the global default template with <#1> filled
			// from attrib.
			if( sg.personToContact.Equals( "Administrator" ) )
			{
				//	Administrator templates
				if( admin_keyToSentence.Contains( sg.questionType ) && ( (Hashtable) admin_keyToSentence[ sg.questionType ] ).Contains( sg.attrib ) )
				{
					s = (string) ( (Hashtable) admin_keyToSentence[ sg.questionType ] )[ sg.attrib ];
				}
				else if( admin_keyToSentence.Contains( sg.questionType ) && ( (Hashtable) admin_keyToSentence[ sg.questionType ] ).Contains( "default" ) )
				{
					s = (string) ( (Hashtable) admin_keyToSentence[ sg.questionType ] )[ "default" ];
				}
				else
				{
					s = (string) ( (Hashtable) admin_keyToSentence[ "default" ] )[ "default" ];
					s = parseWord( s.Replace( "<#1>", " " + parseWord( sg.attrib ) + " " ) );
				}
					
				s = s.Replace( "<room>", " " + parseWord( sg.roomID ) );
			}
			else if( sg.personToContact != "" )
			{
				if( nonAdmin_keyToSentence.Contains( sg.questionType ) && ( (Hashtable) nonAdmin_keyToSentence[ sg.questionType ] ).Contains( sg.attrib ) )
				{
					s = (string) ( (Hashtable) nonAdmin_keyToSentence[ sg.questionType ] )[ sg.attrib ];
				}
				else if( nonAdmin_keyToSentence.Contains( sg.questionType ) && ( (Hashtable) nonAdmin_keyToSentence[ sg.questionType ] ).Contains( "default" ) )
				{
					s = (string) ( (Hashtable) nonAdmin_keyToSentence[ sg.questionType ] )[ "default" ];
				}
				else
				{
					s = (string) ( (Hashtable) nonAdmin_keyToSentence[ "default" ] )[ "default" ];
					s = parseWord( s.Replace( "<#1>", " " + parseWord( sg.attrib ) + " " ) );
				}
				s = s.Replace( "<user>", " " + parseWord( sg.personToContact ) + " " );
				s = s.Replace( "<event>", " " + sg.assignmentID + " " );
				s = s.Replace( "<room>", " " + parseWord( sg.roomID ) + " " );
			}
			// Runs for every group, including administrator groups, after the role-specific
			// placeholders have been filled.
			s = s.Replace( "<secondfield>", " " + parseWord( sg.attrib ) + " " );

			return s;
		}

		private void writeToFile(ArrayList sentences)
		{
			StreamWriter sw = new StreamWriter(outputFile);

			// Empty sentences are still written, so line n of the output matches line n of the
			// input.
			foreach(string s in sentences)
			{
				sw.WriteLine(s);
			}

			sw.Flush();
			sw.Close();
		}

		/// <summary>
		/// Splits camel-case words into spaced lowercase words. Example: "meetingRoom2" gives
		/// "meeting room 2", and "HTMLPage" gives "HTML page", because capitals followed by another
		/// capital stay as they are. A leading capital followed by a lowercase letter also gets a
		/// space, so "Room" becomes " room".
		/// </summary>
		private string parseWord(string camel)
		{
			char[] cs = camel.ToCharArray(0,camel.Length);
			string s = "";
			for(int i=0;i<camel.Length;i++)
			{
				// A space is inserted before a digit only when the previous character is not a
				// digit, so a run such as "12" stays together.
				if( i > 0 && cs[i] >= '0' && cs[i] <= '9' )
					if( cs[ i-1 ] < '0' || cs[ i-1 ] > '9' )
						s += " ";
				if( cs[i] >= 'A' && cs[i] <= 'Z' && i < camel.Length - 1 && cs[i+1] >= 'a' && cs[i+1] <= 'z' )
					s+=" " + (char) (cs[i]+ ('a'-'A') );
				else if( cs[i] >= 'A' && cs[i] <= 'Z' && i > 0 && cs[i-1] >= 'a' && cs[i-1] <= 'z' )
					s+=" " + cs[i];
				else
					s+=cs[i];
			}
			return s;
		}

		private void readTemplates(string templatesFile)
		{
			StreamReader sr = new StreamReader(templatesFile);
			string line = sr.ReadLine();
			while( line != null && !line.Equals("\n") && !line.Equals( "" ) )
			{
				while( line != null && line.IndexOf(";;") != -1 )
				{
					// Strips everything from ";;" to the end of the line; if nothing is left, the
					// next line is read and checked again.
					line = line.Replace( line.Substring( line.IndexOf( ";;" ), line.Length - line.IndexOf( ";;" ) ), "" );
					if( line.Equals( "" ) ) line = sr.ReadLine();
				}
				if( line == null || line.Equals( "\n" ) )
					break;

				string[] adminTemplates = line.Split(',');
				// Lines that do not split into exactly three fields (QuestionType, TemplateName,
				// Template) are ignored. A repeated template name within the same question type
				// makes Hashtable.Add throw.
				if( adminTemplates.Length == 3 )
				{
					string QT = adminTemplates[0]; //QuestionType
					string TN = adminTemplates[1]; //TemplateName
					string TE = adminTemplates[2]; //Template
					if( !admin_temporaryTemplateHolder.Contains( QT ) )
						admin_temporaryTemplateHolder.Add( QT, new Hashtable() );
					( (Hashtable) admin_temporaryTemplateHolder[ QT ] ).Add( TN, TE );
				}

				line = sr.ReadLine();
			}
			// The second section starts after the empty line and runs to the end of the file,
			// filling the non-administrator templates.
			while( ( line = sr.ReadLine() ) != null )
			{
				while( line != null && line.IndexOf(";;") != -1 )
				{
					line = line.Replace( line.Substring( line.IndexOf( ";;" ), line.Length - line.IndexOf( ";;" ) ), "" );
					if( line.Equals( "" ) )
						line = sr.ReadLine();
				}
				if( line == null )
					return;

				string[] nonAdminTemplates = line.Split(',');
				if( nonAdminTemplates.Length == 3 )
				{
					string QT = nonAdminTemplates[0]; //QuestionType
					string TN = nonAdminTemplates[1]; //TemplateName
					string TE = nonAdminTemplates[2]; //Template
					if( !nonAdmin_temporaryTemplateHolder.Contains( QT ) )
						nonAdmin_temporaryTemplateHolder.Add( QT, new Hashtable() );
					( (Hashtable) nonAdmin_temporaryTemplateHolder[ QT ] ).Add( TN, TE );
				}
			}

		}

		private void buildKeyToSentence(string questionsFile)
		{
			StreamReader sr = new StreamReader(questionsFile);
			string qLine = sr.ReadLine();

			while( qLine != null && !qLine.Equals("\n") && !qLine.Equals( "" ) )
			{
				while( qLine != null && qLine.IndexOf(";;") != -1 )
				{
					qLine = qLine.Replace( qLine.Substring( qLine.IndexOf( ";;" ), qLine.Length - qLine.IndexOf( ";;" ) ), "" );
					if( qLine.Equals( "" ) ) qLine = sr.ReadLine();
				}
				if( qLine == null || qLine.Equals( "\n" ) )
					break;

				string[] adminQType = qLine.Split(',');
				// Question lines have four fields: question type, attribute key, template name and
				// the text that replaces <#1>.
				if( adminQType.Length == 4 )
				{
					if( !admin_temporaryTemplateHolder.Contains( adminQType[0] ) )
					{
						Console.WriteLine( "\nError: " + questionsFile + " specifies a question type (" + adminQType[0] + ") not found in the template file.\n" );
						// A question that refers to an unknown type or template ends the whole
						// process with exit code 0.
						System.Environment.Exit(0);
					}
					else if( !( (Hashtable) admin_temporaryTemplateHolder[ adminQType[0] ] ).Contains( adminQType[2] ) )
					{
						Console.WriteLine( "\nError: " + questionsFile + " specifies a template name (" + adminQType[2] + " for a question type of " + adminQType[0] + ") not found in the template file.\n" );
						System.Environment.Exit(0);
					}
					// Example: for template "Is <#1> ok" with argument "projector", the stored
					// sentence is parseWord("Is  projector  ok").
					string finishedSentence = parseWord( ( (string) ( (Hashtable) admin_temporaryTemplateHolder[ adminQType[0] ] )[ adminQType[2] ] ).Replace( "<#1>", " " + adminQType[3] + " " ) );
					if( !admin_keyToSentence.Contains( adminQType[0] ) )
						admin_keyToSentence.Add( adminQType[0], new Hashtable() );
					( (Hashtable) admin_keyToSentence[ adminQType[0] ] ).Add( adminQType[1], finishedSentence );
				}

				qLine = sr.ReadLine();
			}

			while( ( qLine = sr.ReadLine() ) != null )
			{
				while( qLine != null && qLine.IndexOf(";;") != -1 )
				{
					qLine = qLine.Replace( qLine.Substring( qLine.IndexOf( ";;" ), qLine.Length - qLine.IndexOf( ";;" ) ), "" );
					if( qLine.Equals( "" ) ) qLine = sr.ReadLine();
				}
				if( qLine == null )
					break;

				string[] nonAdminQType = qLine.Split(',');
				if( nonAdminQType.Length == 4 )
				{
					if( !nonAdmin_temporaryTemplateHolder.Contains( nonAdminQType[0] ) )
					{
						Console.WriteLine( "\nError: " + questionsFile + " specifies a question type (" + nonAdminQType[0] + ") not found in the template file.\n" );
						System.Environment.Exit(0);
					}
					else if( !( (Hashtable) nonAdmin_temporaryTemplateHolder[ nonAdminQType[0] ] ).Contains( nonAdminQType[2] ) )
					{
						Console.WriteLine( "\nError: " + questionsFile + " specifies a template name (" + nonAdminQType[2] + " for a question type of " + nonAdminQType[0] + ") not found in the template file.\n" );
						System.Environment.Exit(0);
					}

					string finishedSentence = parseWord( ( (string) ( (Hashtable) nonAdmin_temporaryTemplateHolder[ nonAdminQType[0] ] )[ nonAdminQType[2] ] ).Replace( "<#1>", " " + nonAdminQType[3] + " " ) );
					if( !nonAdmin_keyToSentence.Contains( nonAdminQType[0] ) )
						nonAdmin_keyToSentence.Add( nonAdminQType[0], new Hashtable() );
					( (Hashtable) nonAdmin_keyToSentence[ nonAdminQType[0] ] ).Add( nonAdminQType[1], finishedSentence );
				}
			}

			// The global fallback is copied raw, with <#1> left in place for BuildSentence to
			// fill. Each section of the templates file must define a "default" template under
			// question type "default", or this lookup fails.
			if( !admin_keyToSentence.Contains( "default" ) )
				admin_keyToSentence.Add( "default", new Hashtable() );
			( (Hashtable) admin_keyToSentence[ "default" ] ).Add( "default", ( (Hashtable) admin_temporaryTemplateHolder[ "default" ] )[ "default" ] );
			if( !nonAdmin_keyToSentence.Contains( "default" ) )
				nonAdmin_keyToSentence.Add( "default", new Hashtable() );
			( (Hashtable) nonAdmin_keyToSentence[ "default" ] ).Add( "default", ( (Hashtable) nonAdmin_temporaryTemplateHolder[ "default" ] )[ "default" ] );

		}
	}
}

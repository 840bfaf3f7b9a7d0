/*
 * Walks a user through a questionnaire stored in an XmlDocument, one question at a time, and
 * writes the answers back into that same document. The root's leading children, up to the first
 * "q" element, hold choice lists that initQs collects into answerType and counts in
 * questionOffset, and every later child is treated as a question. loadQuestion rebuilds
 * pnlControls from the question's "a" elements through addControl, and saveCurrentAnswer reads
 * them back by panel index, so both must keep the same control order. Previous, Next and Save and
 * Close always save the shown question before moving or closing.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Xml;

namespace STEGUI
{
	public class ServiceTypeElicitorGUI : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblXMLInfo;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.TextBox txtLog;
		private System.Windows.Forms.Button btnPrev;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Panel pnlControls;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtQuestion;
		private System.Windows.Forms.LinkLabel llAddMore;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public XmlDocument xmlContent = new XmlDocument();
		/// <summary>
		/// questionsAnswered is counted once, in initQs, from the first "a" of each question;
		/// curQuestion is zero-based.
		/// </summary>
		public int questionsAnswered = 0,
			curQuestion = 0,
			aGroupCount = 0,
			totalNumberOfQuestions = 0; 		
		public string status = "Not started";	// Not started, Running, Completed
		/// <summary>
		/// Running y position in pnlControls where the next answer control goes; it is reset per
		/// question and advanced by each control's height.
		/// </summary>
		private int placementBottom=0;
		private string srcFilename="";
		/// <summary>
		/// Number of root children before the first question, so question n is root child n +
		/// questionOffset; with 4 such children, question 0 is child 4.
		/// </summary>
		private int questionOffset=0;

		/// <summary>
		/// Maps each choice-list id (nonleafService, leafService, itemName, vendorName) to the
		/// ArrayList of its enumeration values, filled by initQs before any question loads.
		/// </summary>
		private Hashtable answerType = new Hashtable();

		bool curQuestionAnswered = false;

		public ServiceTypeElicitorGUI()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtLog = new System.Windows.Forms.TextBox();
			this.lblXMLInfo = new System.Windows.Forms.Label();
			this.btnPrev = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.pnlControls = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtQuestion = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// txtLog
			// 
			this.txtLog.Location = new System.Drawing.Point(8, 400);
			this.txtLog.Multiline = true;
			this.txtLog.Name = "txtLog";
			this.txtLog.ReadOnly = true;
			this.txtLog.Size = new System.Drawing.Size(312, 72);
			this.txtLog.TabIndex = 0;
			this.txtLog.Text = "";
			// 
			// lblXMLInfo
			// 
			this.lblXMLInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblXMLInfo.Location = new System.Drawing.Point(96, 352);
			this.lblXMLInfo.Name = "lblXMLInfo";
			this.lblXMLInfo.Size = new System.Drawing.Size(136, 23);
			this.lblXMLInfo.TabIndex = 1;
			this.lblXMLInfo.Text = "Question 1 of 20";
			this.lblXMLInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnPrev
			// 
			this.btnPrev.Location = new System.Drawing.Point(8, 336);
			this.btnPrev.Name = "btnPrev";
			this.btnPrev.Size = new System.Drawing.Size(75, 56);
			this.btnPrev.TabIndex = 2;
			this.btnPrev.Text = "< Previous";
			this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
			// 
			// btnNext
			// 
			this.btnNext.Location = new System.Drawing.Point(245, 336);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(75, 56);
			this.btnNext.TabIndex = 3;
			this.btnNext.Text = "Next >";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(216, 480);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(144, 23);
			this.btnClose.TabIndex = 6;
			this.btnClose.Text = "Save and Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// pnlControls
			// 
			this.pnlControls.AutoScroll = true;
			this.pnlControls.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlControls.Location = new System.Drawing.Point(328, 16);
			this.pnlControls.Name = "pnlControls";
			this.pnlControls.Size = new System.Drawing.Size(240, 456);
			this.pnlControls.TabIndex = 10;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 0);
			this.label1.Name = "label1";
			this.label1.TabIndex = 11;
			this.label1.Text = "Question:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(328, 0);
			this.label2.Name = "label2";
			this.label2.TabIndex = 12;
			this.label2.Text = "Answer:";
			// 
			// txtQuestion
			// 
			this.txtQuestion.BackColor = System.Drawing.SystemColors.ControlLight;
			this.txtQuestion.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtQuestion.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtQuestion.Location = new System.Drawing.Point(8, 16);
			this.txtQuestion.Multiline = true;
			this.txtQuestion.Name = "txtQuestion";
			this.txtQuestion.ReadOnly = true;
			this.txtQuestion.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtQuestion.Size = new System.Drawing.Size(312, 312);
			this.txtQuestion.TabIndex = 13;
			this.txtQuestion.Text = "txtQuestion";
			// 
			// ServiceTypeElicitorGUI
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(578, 506);
			this.ControlBox = false;
			this.Controls.Add(this.txtQuestion);
			this.Controls.Add(this.pnlControls);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.btnPrev);
			this.Controls.Add(this.lblXMLInfo);
			this.Controls.Add(this.txtLog);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "ServiceTypeElicitorGUI";
			this.Text = "Service Type Elicitor GUI";
			this.Load += new System.EventHandler(this.ServiceTypeElicitorGUI_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void ServiceTypeElicitorGUI_Load(object sender, System.EventArgs e)
		{
			// The first question is shown first, so there is no previous one.
			btnPrev.Enabled = false;
			txtLog.AppendText("Interface loaded.\r\n");
		}

		#region Initialization
		public void load(string filename)
		{
			xmlContent.Load(filename);
			txtLog.AppendText("XML loaded from file system.\r\n");
			status = "Running";
			srcFilename = filename;
			this.initQs();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			saveCurrentAnswer();

			// Only a document loaded from a file is written back; a document passed in memory has
			// already been edited in place.
			if(srcFilename != "")
			{
				xmlContent.Save(srcFilename);
				Close();
			}
			else Close();
			
			// Set after Close, so the status becomes Completed only once the form has been asked
			// to close.
			status = "Completed";
		}

		public void load(XmlDocument content)
		{
			
			// The caller's document is kept by reference, so every saved answer changes it
			// directly.
			xmlContent = content;
			txtLog.AppendText("XML passed on through memory.\r\n");
			srcFilename = "";
			this.initQs();
		}

		public void initQs()
		{
			bool firstQ = false;
			foreach(XmlNode node in xmlContent.DocumentElement.ChildNodes) {
				#region Check where questions begin
				// Once a "q" node is seen, firstQ stays true, so every following root child counts
				// as a question whatever its name.
				if(firstQ == false)
					firstQ = node.Name == "q";
				#endregion
				
				#region Extract available choice from particular fields (nonleafService, leafService, itemName, vendorName)
				if(firstQ == false)
				{
					if(((XmlNode) node.Attributes["id"]).Value == "nonleafService" ||
						((XmlNode) node.Attributes["id"]).Value == "leafService" ||
						((XmlNode) node.Attributes["id"]).Value == "itemName" ||
						((XmlNode) node.Attributes["id"]).Value == "vendorName")
					{
						ArrayList listItems = new ArrayList();
						foreach(XmlElement enumElmnt in node.ChildNodes) {
							if(enumElmnt.Name	== "enumeration")
								listItems.Add(enumElmnt.Attributes["value"].Value);
						}
						// Hashtable.Add throws if two choice-list nodes share an id.
						answerType.Add(node.Attributes["id"].Value, listItems);
					}
					// Every node before the first question moves the offset, whether or not it
					// held a choice list.
					questionOffset++;
					continue;
				}
				#endregion

				XmlNodeList answeredQ = node.SelectNodes("a");
				// A question counts as answered when its first "a" element has non-empty text.
				if(answeredQ[0].InnerText != "")
						questionsAnswered++;
			}

			totalNumberOfQuestions = xmlContent.DocumentElement.ChildNodes.Count-questionOffset;
			loadQuestion(0);
			// Next stays disabled when there is only one question.
			btnNext.Enabled = totalNumberOfQuestions > 1;
		}
		#endregion

		#region Question loading entry point
		public void loadQuestion(int questionNum)
		{
			// Set current question
			curQuestion = questionNum;

			#region Load the question header
			// Get XML content -> question xml
			XmlNode curQ = xmlContent.DocumentElement.ChildNodes.Item(curQuestion+questionOffset);
			txtQuestion.Text = curQ.SelectNodes("questionText")[0].InnerText;
			#endregion

			#region Handling aGroupCount 
			XmlAttribute aGroupCountAttr = curQ.Attributes["aGroupCount"];
			// aGroupCount is how many leading answers make up one repeatable group; 0 means the
			// question gets no Add More link.
			aGroupCount = (aGroupCountAttr != null) ? int.Parse(aGroupCountAttr.Value) : 0;
			#endregion

			#region Clearing the panel
			pnlControls.Controls.Clear();
			#endregion

			#region Add multiple button
			if(aGroupCount > 0)
			{
				// The link is added before any answer control, so it sits at panel index 0, which
				// saveCurrentAnswer skips when aGroupCount > 0.
				llAddMore = new LinkLabel();
				llAddMore.Text = "Add More ...";
				llAddMore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llAddMore_LinkClicked);
				pnlControls.Controls.Add(llAddMore);
			}
			#endregion

			#region Reading through available answers
			placementBottom = 0;
			XmlNodeList answer = curQ.SelectNodes("a");
			foreach(XmlNode ans in answer) {
				addControl(ans);
			}

			if(aGroupCount > 0)
			{
				// The link goes under the last answer and is moved down again each time a group is
				// added.
				llAddMore.Location=new System.Drawing.Point(100, placementBottom);
				placementBottom+=llAddMore.Height;
			}
			#endregion
			
			#region other cleaning
			lblXMLInfo.Text = "Question "+(curQuestion+1).ToString()+" of "+totalNumberOfQuestions.ToString();
			#endregion
		}

		/// <summary>
		/// Each answer adds a label first and then its input control at placementBottom;
		/// saveCurrentAnswer relies on this pairing and reads the control right after each label,
		/// plus one extra TextBox for vendorName.
		/// </summary>
		private void addControl(XmlNode ans)
		{
			#region Extracting this important answerTypeRef type
			XmlAttribute answerTypeRefAttr = ans.Attributes["answerTypeRef"];
			// An answer without answerTypeRef is a custom one whose choices are defined inside the
			// answer itself.
			string type = (answerTypeRefAttr == null) ? "custom" : answerTypeRefAttr.Value;
			#endregion
	
			#region answer Label
			System.Windows.Forms.Label lblAnswer = new System.Windows.Forms.Label();
			XmlAttribute labelAttr = ans.Attributes["label"];
			if (labelAttr != null)
				lblAnswer.Text = labelAttr.Value;
			else
				lblAnswer.Text = type;
			lblAnswer.Location=new Point(0,placementBottom);			
			pnlControls.Controls.Add(lblAnswer);
			#endregion

			switch(type)
			{
				#region answer Control
				case "nonleafService":
				case "leafService":
				case "itemName":
				case "vendorName":
					System.Windows.Forms.ListBox lstVal = new System.Windows.Forms.ListBox();
					lstVal.Location=new Point(100,placementBottom);
					pnlControls.Controls.Add(lstVal);
					populateListItemAnswer(lstVal, ans.InnerText, (ArrayList) answerType[type]);
					placementBottom+=lstVal.Height;

					if(type != "vendorName") break;

					// vendorName also gets a last "[[[Custom]]]" entry and a TextBox for a name
					// not in the list; a stored value not found in the list leaves index 0
					// selected, so it goes into the TextBox and Custom is selected.
					lstVal.Items.Add("[[[Custom]]]");
					System.Windows.Forms.TextBox txtVal2 = new System.Windows.Forms.TextBox();
					txtVal2.Location=new Point(100,placementBottom);
					placementBottom+=txtVal2.Height;
					pnlControls.Controls.Add(txtVal2);
					if(ans.InnerText != "" && lstVal.SelectedIndex == 0)
					{
						txtVal2.Text = ans.InnerText;
						lstVal.SelectedIndex = lstVal.Items.Count-1;
					}
					break;
				case "cost":
				case "freetext":
					System.Windows.Forms.TextBox txtVal = new System.Windows.Forms.TextBox();
					txtVal.Location=new Point(100,placementBottom);
					placementBottom+=txtVal.Height;
					pnlControls.Controls.Add(txtVal);
					if(ans.InnerText != "")
						txtVal.Text = (type == "cost") ? String.Format("{0}", double.Parse(ans.InnerText)/100) : ans.InnerText;
					break;				
				case "fixedItem":
					// A fixed item shows its stored text as a wide label with the type label
					// hidden, and saveCurrentAnswer leaves its value untouched.
					lblAnswer.Visible = false;
					placementBottom+=5;
					System.Windows.Forms.Label lblVal = new System.Windows.Forms.Label();
					lblVal.Location=new Point(0,placementBottom);
					lblVal.Width = 300;
					lblVal.Height = 18;
					placementBottom+=lblVal.Height;
					pnlControls.Controls.Add(lblVal);
					if(ans.InnerText != "")
						lblVal.Text = ans.InnerText;
					break;
				case "custom":
					System.Windows.Forms.ComboBox cboVal = new System.Windows.Forms.ComboBox();
					cboVal.Location=new Point(100,placementBottom);
					pnlControls.Controls.Add(cboVal);					
					ArrayList listVal = new ArrayList();
					// The choices come from the answer's own answerType child; the current choice
					// is a text node after it, so an answer with one child has no choice yet.
					foreach(XmlElement enumElmnt in ans.SelectNodes("answerType")[0].ChildNodes) {
						if(enumElmnt.Name	== "enumeration")
						listVal.Add(enumElmnt.Attributes["value"].Value);
					}
					string selected = (ans.ChildNodes.Count == 1) ? "" : ans.LastChild.InnerText;
					populateListItemAnswerCombo(cboVal, selected, listVal);
					placementBottom+=cboVal.Height;
					break;
				#endregion
				default:
					MessageBox.Show("An unsupport answerTypeRef is encountered and ignored");
					break;
			}
		}
		#endregion

		#region Populating ListItem of a particular attribute
		private void llAddMore_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Takes the link's height back so the new controls start where the link was.
			placementBottom -= llAddMore.Height;
			
			XmlNode curQ = xmlContent.DocumentElement.ChildNodes.Item(curQuestion+questionOffset);
			XmlNodeList answer = curQ.SelectNodes("a");
			int ctr = 0;
			// Clones the first aGroupCount answers onto the end of the question and adds controls
			// for them, so with aGroupCount 2, answers a1,a2 become a1,a2,a1',a2'; the clones copy
			// the values stored in the XML, not unsaved edits on screen.
			foreach(XmlNode ans in answer) {
				if(ctr == aGroupCount)
					break;
				XmlNode cloneAns = ans.Clone();
				curQ.AppendChild(cloneAns);
				addControl(ans);
				ctr++;
			}
			llAddMore.Top = placementBottom;
			placementBottom+=llAddMore.Height;
		}

		/// <summary>
		/// Item 0 is always "Unanswered" and stays selected unless an entry equals curAns; entry k
		/// of answers sits at index k+1, and with duplicates the last match wins.
		/// </summary>
		private void populateListItemAnswer(System.Windows.Forms.ListBox lstAnswer, string curAns, ArrayList answers)
		{
			lstAnswer.Items.Clear();
			lstAnswer.Items.Add("Unanswered");
			lstAnswer.SelectedIndex = 0;
			int ctr = 0;

			foreach(string answer in answers)
			{
				ctr++;
				lstAnswer.Items.Add(answer);
				if(answer == curAns) lstAnswer.SelectedIndex = ctr;
			}

		}

		/// <summary>
		/// Same selection rule as populateListItemAnswer, for the ComboBox of custom answers.
		/// </summary>
		private void populateListItemAnswerCombo(System.Windows.Forms.ComboBox lstAnswer, string curAns, ArrayList answers)
		{
			lstAnswer.Items.Clear();
			lstAnswer.Items.Add("Unanswered");
			lstAnswer.SelectedIndex = 0;
			int ctr = 0;

			foreach(string answer in answers)
			{
				ctr++;
				lstAnswer.Items.Add(answer);
				if(answer == curAns) lstAnswer.SelectedIndex = ctr;
			}
		}
		#endregion

		#region Saving particular answer per question
		/// <summary>
		/// Writes the shown control values back into the current question's "a" elements, walking
		/// pnlControls by index in the order addControl built them.
		/// </summary>
		private void saveCurrentAnswer()
		{
			#region Get information and cleaning label
			XmlNode curQ = xmlContent.DocumentElement.ChildNodes.Item(curQuestion+questionOffset);
			XmlNodeList ans = curQ.SelectNodes("a");

			int ctr=0;
			foreach(XmlNode curAns in ans)
			{
				XmlAttribute answerTypeRefAttr = curAns.Attributes["answerTypeRef"];
				string type = (answerTypeRefAttr == null) ? "custom" : answerTypeRefAttr.Value;
								
				// ctr skips the Add More link once, then each answer's label, and after the switch
				// moves past the control; with no link and two freetext answers the TextBoxes are
				// read at indexes 1 and 3.
				if(aGroupCount > 0 && ctr == 0)
					ctr++;
				ctr++;

				switch(type)
				{
					case "nonleafService":
					case "leafService":
					case "itemName":				
					case "vendorName":
						System.Windows.Forms.ListBox lst = (System.Windows.Forms.ListBox) pnlControls.Controls[ctr];
						curAns.InnerText = (lst.SelectedIndex==0) ? "" : lst.SelectedItem.ToString();
						if(type != "vendorName")
						{
							break;
						}
						ctr++;
						System.Windows.Forms.TextBox txt = (System.Windows.Forms.TextBox) pnlControls.Controls[ctr];
						// For vendorName the TextBox wins when it has text and the list shows
						// Unanswered or Custom.
						if(txt.Text != "" && (lst.SelectedIndex == 0 || lst.SelectedIndex == lst.Items.Count-1))
							curAns.InnerText = txt.Text;
						break;
					case "cost":
						System.Windows.Forms.TextBox txtCost = (System.Windows.Forms.TextBox) pnlControls.Controls[ctr];
						string curText = txtCost.Text;
						try
						{
							if(curText == "")
								curAns.InnerText = "";
							else
							{
								// Stores the cost in rounded hundredths, so 12.5 is stored as
								// 1250.
								double val = Math.Round( double.Parse(curText)*100 );
								// negative value is not allowed
								if(val < 0)
								{
									MessageBox.Show("Negative cost is not allowed. It is converted to positive.");
									val = -val;
								}
								curAns.InnerText = String.Format("{0}", val, 0);
							}
						}
						catch (Exception)
						{
							// On a parse failure the previously stored cost stays.
							MessageBox.Show("Could not convert the value of cost. The change was ignored.");
						}
						break;
					case "freetext":
						curAns.InnerText = ((System.Windows.Forms.TextBox) pnlControls.Controls[ctr]).Text;
						break;
					// do nothing if it is a fixed item
					case "fixedItem": break; 
					case "custom":					
						System.Windows.Forms.ComboBox cbo = (System.Windows.Forms.ComboBox) pnlControls.Controls[ctr];
						// Index -1 (nothing chosen) and 0 ("Unanswered") both clear the choice.
						string selected = (cbo.SelectedIndex == -1 || cbo.SelectedIndex == 0) ? "" : cbo.SelectedItem.ToString();
						if(selected == "")
						{
							// The choice is the text node after the answerType child, so two
							// children mean one is stored; it is removed, replaced or inserted to
							// match the ComboBox.
							if(curAns.ChildNodes.Count == 2)
								curAns.RemoveChild(curAns.ChildNodes[1]);
						}
						else
						{
							if(curAns.ChildNodes.Count == 2)
								curAns.ChildNodes[1].InnerText = selected;
							else
							{
								XmlNode newNode = xmlContent.CreateTextNode(selected);
								curAns.InsertAfter(newNode, curAns.ChildNodes[0]);
							}
						}
						break; 
					default:
						break;
				}
				ctr++;
			}
			#endregion
		}

		/// <summary>
		/// Drops newlines and tags, turns each tag into one space, collapses runs of spaces and
		/// trims, so "a&lt;b&gt;c" becomes "a c".
		/// </summary>
		private string cleanTags(string input)
		{
			System.Text.StringBuilder buff = new System.Text.StringBuilder();
			bool tagging = false;
			char lastChar = ' ';
			for(int i=0; i < input.Length; i++)
			{
				if(input[i] == '\n')
					continue;
				if(input[i] == '<')
					tagging = true;
				else if(input[i] == '>')
				{
					tagging = false;
					continue;
				}
				if( !tagging)
					if(input[i] != ' ' || lastChar != ' ')
					{
						buff.Append(input[i]);
						lastChar = input[i];
					}
				if(tagging && lastChar != ' ')
				{
					buff.Append(' ');
					lastChar = ' ';
				}
			}
			return buff.ToString().Trim();
		}
		#endregion

		#region Navigation system
		private void btnPrev_Click(object sender, System.EventArgs e)
		{
			// Saves before moving so edits on the current question are kept; Previous turns off at
			// the first question.
			saveCurrentAnswer();
			
			loadQuestion(curQuestion=curQuestion-1);
			btnNext.Enabled = true;
			if(curQuestion == 0)
				btnPrev.Enabled = false;
		}

		private void btnNext_Click(object sender, System.EventArgs e)
		{
			saveCurrentAnswer();
			
			loadQuestion(curQuestion=curQuestion+1);
			btnPrev.Enabled = true;
			// Next turns off on the last question, so with 5 questions it turns off when
			// curQuestion reaches 4.
			if(curQuestion+1 == totalNumberOfQuestions)
				btnNext.Enabled = false;
		}		
		#endregion
	}
}

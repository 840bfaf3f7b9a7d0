/*
 * Runs a vendor question round and supplies the shared XML building blocks for question documents.
 * runVendorElicitor reads optional settings from Parameters by reflection and lazily builds one
 * shared collator over a VendorElicitor and a ServiceTypeElicitor. It asks the collator for
 * questions, saves and shows them in a GUI or reports that there are none, and then notifies the
 * data adapter. The other methods build the qanda root with its answer types, create q elements,
 * locate the parts of a question, and append spans that tag ids, names and services inside
 * question text.
 */
using System;
using System.Xml;

using SpaceTime.DataModel;
using OrderElicitation.DataModelAdapter;

namespace OrderElicitation
{
	public class OrderElicitationUtils
	{
	    /// <summary>
	    /// Created on the first run and reused by later runs, so the same elicitor instances serve
	    /// every call.
	    /// </summary>
	    private static OrderElicitor coll = null;

		public static void runVendorElicitor(SpaceTimeDataAdapterImpl dAdapt, string outputFile)
		{

			int numVendorQuestions = 50;
			Parameters param = dAdapt.GetParameters();
			Type t = typeof(Parameters);
			// Each setting is looked up by name and type through reflection. If Parameters has no
			// such property, the default stays, so numVendorQuestions remains 50.
			System.Reflection.PropertyInfo prop = t.GetProperty("vendorElicitor",typeof(bool));
			if (prop != null)
			{
				bool vendElic = (bool)prop.GetValue(param,null);
			}
			prop = t.GetProperty("serviceTypeElicitor",typeof(bool));
			if (prop != null)
			{
				bool serviceElic = (bool)prop.GetValue(param,null);
			}
			prop = t.GetProperty("numVendorQuestions",typeof(int));
			if (prop != null)
			{
				numVendorQuestions = (int)prop.GetValue(param,null);
			}
			prop = t.GetProperty("maxList",typeof(int));
			if (prop != null)
			{
				// Assigned on the VendorElicitor type itself, so it applies to every
				// VendorElicitor instance.
				VendorElicitor.maxItemListLength = (int)prop.GetValue(param,null);
			}
			
			if ( coll == null )
			{
			VendorElicitor vendorElicitor = new VendorElicitor();
			ServiceTypeElicitor serviceElicitor = new ServiceTypeElicitor();
				
			OrderElicitor[] orderElicitors = { vendorElicitor, serviceElicitor };
			coll = new ElicitationCollator(orderElicitors);
			
			}
		
 			XmlDocument q = coll.getQuestions(new OrderElicitation.DataModelAdapter.VendorsManagerAdapter(dAdapt), numVendorQuestions);

			if ( q.DocumentElement.GetElementsByTagName("q").Count > 0 )
			{
                STEGUI.ServiceTypeElicitorGUI elicitationGUI = new STEGUI.ServiceTypeElicitorGUI();

				// The file is written before the GUI opens. Application.Run blocks until the form
				// closes, so the notification below comes after the user finishes.
				q.Save(outputFile);
				elicitationGUI.load(q);
				System.Windows.Forms.Application.Run(elicitationGUI);
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("No questions at this time");
			}
			// Reached on both branches. When there were no questions, this call did not write
			// outputFile.
			dAdapt.NotifyVendorElicitorDone(outputFile);
		
		}
		
		public static void writeQuestionFile(OrderElicitor oe, VendorsInfo vi, string filename)
		{
			// Requests up to 50 questions and writes them as indented UTF-8 XML.
			XmlDocument doc = oe.getQuestions(vi, 50);
			XmlTextWriter writer = new XmlTextWriter(filename, System.Text.Encoding.UTF8);
			writer.Formatting = Formatting.Indented;
			doc.Save(writer);
			writer.Close();
		}

		public static XmlDocument initialDocument()
		{
			XmlDocument retVal = new XmlDocument();
			// The qanda root holds the answerType definitions, and questions are appended after
			// them. nonleafService allows YES, NO, UNKNOWN and SOMETIMES, while leafService allows
			// only the first three. freetext accepts any string, and cost is an integer of at
			// least 0.
			retVal.AppendChild(retVal.CreateElement("qanda"));
			foreach (string typeName in new string[] { "nonleafService", "leafService" })
			{
				XmlElement answerType = retVal.CreateElement("answerType");
				answerType.SetAttribute("id",typeName);
				answerType.SetAttribute("base","string");
				foreach ( string atts in new string[] { "YES", "NO", "UNKNOWN" } )
				{
					XmlElement xmlEnum = retVal.CreateElement("enumeration");
					xmlEnum.SetAttribute("value",atts);
					answerType.AppendChild(xmlEnum);
				}
				if ( typeName.Equals("nonleafService") )
				{
					foreach ( string atts in new string[] { "SOMETIMES" } )
					{
						XmlElement xmlEnum = retVal.CreateElement("enumeration");
						xmlEnum.SetAttribute("value",atts);
						answerType.AppendChild(xmlEnum);
					}
				}
				retVal.DocumentElement.AppendChild(answerType);
			}
			{
				{
					XmlElement answerType = retVal.CreateElement("answerType");
					answerType.SetAttribute("id","freetext");
					answerType.SetAttribute("base","string");
					retVal.DocumentElement.AppendChild(answerType);
				}
				{
					XmlElement answerType = retVal.CreateElement("answerType");
					answerType.SetAttribute("id","cost");
					answerType.SetAttribute("base","integer");
					XmlElement xmlEnum = retVal.CreateElement("minInclusive");
					xmlEnum.SetAttribute("value","0");
					answerType.AppendChild(xmlEnum);
					retVal.DocumentElement.AppendChild(answerType);
				}
				return retVal;
			}
		}
		public static XmlElement initialQuestionElement(XmlDocument doc)
		{
			XmlElement retVal = doc.CreateElement("q");
			XmlElement questionText = doc.CreateElement("questionText");
			retVal.AppendChild(questionText);
			return retVal;
		}
		public static XmlElement getQuestionText(XmlElement q)
		{
			// Skips leading non-element nodes such as whitespace and returns the first element
			// child. A q with no element child throws once the loop passes the last sibling.
			XmlNode retVal = q.FirstChild;
			while ( retVal.NodeType != XmlNodeType.Element )
			{
				retVal = retVal.NextSibling;
			}
			return (XmlElement)retVal;
		}
		public static XmlElement getFirstAnswer(XmlElement q)
		{
			XmlElement qText = getQuestionText(q);
			// The first element after the question text is treated as the answer, which is where
			// generated questions put their a element.
			XmlNode retVal = qText.NextSibling;
			while ( retVal.NodeType != XmlNodeType.Element )
			{
				retVal = retVal.NextSibling;
			}
			return (XmlElement)retVal;
		}
		public static void appendVendorDisplay(VendorInfo vendor, XmlElement qText, XmlDocument doc)
		{
			qText.AppendChild(generateVendorIdSpan(vendor, doc));
			qText.AppendChild(generateVendorLabelSpan(vendor, doc));
		}
		public static void appendItemDisplay(ResourceItemInfo item, XmlElement qText, XmlDocument doc)
		{
			qText.AppendChild(generateItemIdSpan(item, doc));
			qText.AppendChild(generateItemNameSpan(item, doc));
		}
		public static void appendServiceDisplay(string serviceName, XmlElement qText, XmlDocument doc)
		{
			qText.AppendChild(createSpan(serviceName, "service", doc));
		}
		/// <summary>
		/// Id spans carry the id only in a value attribute, while name, label and generic spans
		/// hold their text as a child node.
		/// </summary>
		public static XmlElement generateItemIdSpan(ResourceItemInfo item, XmlDocument doc)
		{
			XmlElement itemID = doc.CreateElement("span");
			itemID.SetAttribute("class", "item_id");
			itemID.SetAttribute("value", item.Id);
			return itemID;
		}
		public static XmlElement generateItemNameSpan(ResourceItemInfo item, XmlDocument doc)
		{
			XmlElement itemName = doc.CreateElement("span");
			itemName.SetAttribute("class","item_name");
			itemName.AppendChild(doc.CreateTextNode(item.Name));
			return itemName;
		}
		public static XmlElement generateVendorIdSpan(VendorInfo v, XmlDocument doc)
		{
			XmlElement vendorID = doc.CreateElement("span");
			vendorID.SetAttribute("class", "vendor_id");
			vendorID.SetAttribute("value", v.Id);
			return vendorID;
		}
		public static XmlElement generateVendorLabelSpan(VendorInfo v, XmlDocument doc)
		{
			XmlElement vendorName = doc.CreateElement("span");
			vendorName.SetAttribute("class","vendor_label");
			vendorName.AppendChild(doc.CreateTextNode(v.Label));
			return vendorName;
		}
		public static XmlElement createSpan(string val, string label, XmlDocument doc)
		{
			XmlElement retVal = doc.CreateElement("span");
			retVal.SetAttribute("class",label);
			retVal.AppendChild(doc.CreateTextNode(val));
			return retVal;
		}
		public static void appendNewLine(XmlElement el)
		{
			// Both helpers create text through the element's OwnerDocument, so no document
			// argument is needed.
			el.AppendChild(el.OwnerDocument.CreateTextNode("\r\n"));
		}
		public static void appendBullet(XmlElement el)
		{
			el.AppendChild(el.OwnerDocument.CreateTextNode("-- "));
		}
	}
}

using System;
using System.Collections;
using System.IO;

namespace SpaceTimeMain
{
	public partial class AuxElicitor
	{
		/// <summary>
		///        Appends to the question list, in the heuristic elicitor's format, each question again for the other
		///        rooms of the same type, weighted by what the model has learned for that room and property.
		///        </summary>
		public void appendQuestions(string questionListFilename, ArrayList questions)
		{
			StreamWriter sw = File.AppendText(questionListFilename);
			foreach (ModelEntry question in questions){
				string roomType = findParent(question.roomName);
				foreach (ModelEntry me in model){
					if (me.roomType == roomType && me.propertyName == question.propertyName && me.roomName != question.roomName){
						ModelEntry similar = new ModelEntry();
						similar.roomName = me.roomName;
						similar.propertyName = me.propertyName;
						similar.assignment = question.assignment;
						similar.weight = me.weight;
						sw.WriteLine(similar.toHEFormatString());
					}
				}
			}
			sw.Close();
		}
	}
}

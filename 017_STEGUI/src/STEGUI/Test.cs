/*
 * Starts the questionnaire form on vendorQuestions.xml from the working directory.
 */
using System;
using System.Windows.Forms;

namespace STEGUI
{
	public class Test
	{
		public Test()
		{
		}

		[STAThread]
		static void Main()
		{
			ServiceTypeElicitorGUI sx = new ServiceTypeElicitorGUI();
			sx.load("./vendorQuestions.xml");
			Application.Run(sx);
		}
	}
}

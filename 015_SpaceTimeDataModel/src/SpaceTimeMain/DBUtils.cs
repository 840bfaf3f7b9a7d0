/*
 * Looks up and replaces comma-separated records in text files named dbName.txt under the working
 * directory's db folder. The first field is the key, matched case-insensitively, and lines
 * starting with ";;" are skipped by lookups. Reading stops at the first empty line.
 */
using System;
using System.IO;

namespace SpaceTimeMain
{
	public class DBUtils
	{
		private StreamReader reader;
		private StreamWriter writer;
		private string tempHolder;
		
		private string _workingDir = "";
		
		public DBUtils(string workingDir)
		{
			_workingDir = workingDir;
		}
		
		public string[] getFromStringDB(string dbName, string fieldName, bool readToString)
		{
			try
			{
				// With readToString false, the text cached by the previous call is searched again
				// without rereading the file.
				if (readToString)
				{
					reader = new StreamReader(_workingDir+"/db/"+dbName+".txt");
					tempHolder = reader.ReadToEnd();
					reader.Close();
				}
				string tmp;
				string[] tmpList;
				string[] lines = tempHolder.Split('\n');
				for(
	    			     int i=0;
				     (tmp=lines[i].Trim()) != "" && tmp != null;
				     i++
				   )
				{
					if (!tmp.StartsWith(";;"))
					{
						tmpList = tmp.Split(',');
						if (tmpList[0].ToLower() == fieldName.ToLower())
						{
							return tmpList;
						}
					}
				}
				// No match is reported through the catch block, which prints a message and returns
				// null.
				throw new InvalidOperationException();
			}
			catch
			{
				Console.WriteLine("Error encountered while looking into "+dbName+" for "+fieldName);
				if (reader != null) reader.Close();
				return null;
			}
		}
		
		public string[] getFromDB(string dbName, string fieldName)
		{
			string tmp;
			string[] tmpList;
			
			try
				{
					reader = new StreamReader(_workingDir+"/db/"+dbName+".txt");
					while
					(
						(tmp=reader.ReadLine())!="" && tmp != null
					)
					{
						if (!tmp.StartsWith(";;"))
						{
							tmpList = tmp.Split(',');
							if (tmpList[0].ToLower() == fieldName.ToLower())
							{
								reader.Close();
								return tmpList;
							}
						}
					}
					throw new InvalidOperationException();
				}
			catch
				{
					Console.WriteLine("Error encountered while looking into "+dbName+" for "+fieldName);
					reader.Close();
					return null;
				}
		}
		
		public void setToDB(string dbName, string fieldName, string replacement)
		{
			// Any existing .new file is removed before writing starts.
			if (File.Exists(_workingDir+"/db/"+dbName+".txt.new")){
				File.Delete(_workingDir+"/db/"+dbName+".txt.new");
			}
			
			reader = new StreamReader(_workingDir+"/db/"+dbName+".txt");
			writer = new StreamWriter(_workingDir+"/db/"+dbName+".txt.new");
			string tmp;
			bool hit = false;
			while
			(
				(tmp=reader.ReadLine())!="" && tmp != null
			)
			{
				if (tmp.Split(',')[0].ToLower() != fieldName.ToLower())
				{
					writer.WriteLine(tmp);
				}
				else
				{
					// The replacement line uses fieldName as passed, not the stored casing; a key
					// that is not found is appended at the end.
					writer.WriteLine(fieldName+","+replacement);
					hit = true;
				}
			}
			if (!hit){
				writer.WriteLine(fieldName+","+replacement);
			}
			writer.Flush();
			writer.Close();
			reader.Close();
			
			// The new file replaces the original only after both streams are closed.
			File.Delete(_workingDir+"/db/"+dbName+".txt");
			File.Move(_workingDir+"/db/"+dbName+".txt.new",_workingDir+"/db/"+dbName+".txt");
		}
		
	}
}

/*
 * Reads and updates simple comma-separated text tables stored as ../db/<dbName>.txt. In these
 * tables the first token of a line is its key, matched case-insensitively, and lines starting with
 * ";;" are skipped by the readers. Both readers stop at the first empty line. They return the
 * matching line's tokens, with the key as element 0, or null after printing an error.
 */
using System;
using System.IO;

namespace SpaceTimeMain
{
	public class DBUtils
	{
		StreamReader reader;
		StreamWriter writer;
		/// <summary>
		/// Holds the whole text of the last file loaded by getFromStringDB with readToString true;
		/// later calls with false search this cached text instead of rereading the file.
		/// </summary>
		string tempHolder;

		public DBUtils()
		{
		}

		public string[] getFromStringDB( string dbName, string fieldName, bool readToString )
		{
			string line;
			string[] tokens;

			try
			{
				if( readToString )
				{
					// With readToString false and nothing cached yet, tempHolder is null, Split
					// throws, and the catch returns null.
					reader = new StreamReader( "../db/" + dbName + ".txt" );
					tempHolder = reader.ReadToEnd();
					reader.Close();
				}

				line = "";
				string[] lines = tempHolder.Split('\n');
				// Lines from Split are never null, so the loop ends at an empty line, or by an
				// index exception past the last line; both paths reach the catch and return null.
				for(int i=0; ( line = lines[i] ) != null && line != ""; i++)
				{
					if(!line.StartsWith(";;") && ( tokens = line.Split(',') )[0].ToLower() == fieldName.ToLower() )
						return tokens;
				}
				throw new InvalidOperationException();
			}
			catch
			{
				Console.WriteLine( "Error encountered while looking into " + dbName + " for " + fieldName );
				if( reader != null )
					reader.Close();
				return null;
			}
		}

		public string[] getFromDB( string dbName, string fieldName )
		{
			string line;
			string[] tokens;

			try
			{
				reader = new StreamReader( "../db/" + dbName + ".txt" );
				line = "";
				while( ( line = reader.ReadLine() ) != null && line != "" )
				{
					if(!line.StartsWith(";;") && ( tokens = line.Split(',') )[0].ToLower() == fieldName.ToLower() )
					{
						reader.Close();
						return tokens;
					}
				}
				throw new InvalidOperationException();
			}
			catch
			{
				Console.WriteLine( "Error encountered while looking into " + dbName + " for " + fieldName );
				if( reader != null )
					reader.Close();
				return null;
			}
		}

		public void setToDB( string dbName, string fieldName, string replacement )
		{
			// Writes a copy to a .new file and then swaps it in; a stale .new file from an earlier
			// run is removed first so StreamWriter starts empty.
			if( File.Exists("../db/" + dbName + ".txt.new") )
				File.Delete("../db/" + dbName + ".txt.new");

			reader = new StreamReader( "../db/" + dbName + ".txt" );
			writer = new StreamWriter( "../db/" + dbName + ".txt.new" );

			string line = "";
			bool writtenFlag = false;
			// Copying stops at the first empty line, so any lines after it are not carried into
			// the new file. Exceptions in this method are not caught.
			while( ( line = reader.ReadLine() ) != null && line != "" )
			{
				if( line.Split(',')[0].ToLower() != fieldName.ToLower() )								//	Not what we're looking for, so reprint.
					writer.WriteLine( line );
				else																				//	Is what we are looking for, so replace.
				{
					writer.WriteLine( fieldName + "," + replacement );
					writtenFlag = true;
				}
			}

			// If no line had the key, the new "fieldName,replacement" line is appended at the end.
			if( !writtenFlag )
				writer.WriteLine( fieldName + "," + replacement );

			writer.Flush();
			writer.Close();
			reader.Close();

			File.Delete("../db/" + dbName + ".txt");
			File.Move("../db/" + dbName + ".txt.new", "../db/" + dbName + ".txt");
		}
	}
}

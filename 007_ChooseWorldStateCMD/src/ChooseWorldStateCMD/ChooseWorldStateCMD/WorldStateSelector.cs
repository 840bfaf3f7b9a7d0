/*
 * Swaps the active world state file for a schedule picked at the console, using Schedules and db
 * folders under the working directory. Main lists the .stp files in Schedules, minus backups,
 * numbered from zero, then reads one line. A number copies that file over db/worldstate.stp, first
 * saving the current one as Schedules/backup.stp if no backup exists; "r" moves the backup back.
 * Other input, or any argument, changes nothing.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;

namespace ChooseWorldStateCMD
{
    class WorldStateSelector
    {
        [STAThread]
        static void Main(string[] args)
        {
            // With one or more arguments the whole body is skipped.
            if (args.Length == 0)
            {
                if (!Directory.Exists("Schedules") || !Directory.Exists("db"))
                {
                    Console.WriteLine("Schedules directory and/or db directory not found!");
                    return;
                }

                Console.WriteLine("Available worldstate files are:\n");
                string[] fileList = Directory.GetFiles("Schedules", "*.stp");

                // Dropping the backup keeps the saved original out of the menu, so the shown
                // indices cover only schedule files.
                fileList = removeBackup(fileList);

                for (int i = 0; i < fileList.Length; i++)
                {
                    string f = fileList[i];
                    Console.WriteLine("[" + i + "] " + Path.GetFileName(f));
                }

                Console.WriteLine();
                Console.WriteLine("Enter a file number, \"r\" to restore original worldstate, or \"q\" to quit");
                string input = Console.ReadLine();

                double fileNumber = -1;
                // NumberStyles.Integer takes an optional sign and surrounding spaces but no
                // decimal point, so "2" gives 2 while "2.5" or "q" fail here.
                if (double.TryParse(input, NumberStyles.Integer, null, out fileNumber))
                {
                    if (fileNumber < 0 || fileNumber >= fileList.Length)
                    {
                        Console.WriteLine("Invalid file number.");
                        return;
                    }

                    string inFile = fileList[(int)fileNumber];

                    // The backup is made only when none exists, so after two switches it still
                    // holds the world state from before the first.
                    if (!File.Exists(@"./Schedules/backup.stp"))
                    {
                        File.Copy(@"./db/worldstate.stp", @"./Schedules/backup.stp");
                    }

                    File.Delete(@"./db/worldstate.stp");
                    File.Copy(inFile, @"./db/worldstate.stp");

                    Console.WriteLine("Worldstate set to " + Path.GetFileName(inFile));
                }
                else if (input == "r")
                {
                    if (!File.Exists(@"./Schedules/backup.stp"))
                    {
                        Console.WriteLine("No backed up worldstate found. Can not restore.");
                        return;
                    }

                    File.Delete(@"./db/worldstate.stp");
                    // Moving removes the backup, so the next switch saves a fresh one.
                    File.Move(@"./Schedules/backup.stp", @"./db/worldstate.stp");

                    Console.WriteLine("Worldstate restored to original.");
                }
            }
        }


        public static string[] removeBackup(string[] fileList)
        {
            ArrayList nonBackupFiles = new ArrayList(fileList.Length);
            foreach (string fileName in fileList)
            {
                // The match is case-sensitive and drops names like oldbackup.stp too.
                if (!fileName.EndsWith(@"backup.stp"))
                {
                    nonBackupFiles.Add(fileName);
                }
            }

            string[] returnVal = (string[])nonBackupFiles.ToArray(typeof(string));

            return returnVal;
        }
    }
}

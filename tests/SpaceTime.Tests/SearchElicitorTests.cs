/*
 * Runs SearchElicitor.exe on a list of questions and checks the ranked list it writes. NewRoot
 * lays out a data model root with the elicitor in elicitor/ and an executable Opt.exe in lib/. Ask
 * writes the questions to temp/ and runs the elicitor from elicitor/, so its ../ paths reach db/
 * and temp/. It then returns the lines of temp/out.txt.
 */
using System;
using System.IO;
using Xunit;

namespace SpaceTime.Tests
{
	public class SearchElicitorTests
	{
		// SearchElicitor.exe in elicitor/ and the Opt.exe stand-in in lib/, as the server starts them
		static string NewRoot()
		{
			string root = DataModelTests.NewRoot();
			Directory.CreateDirectory(Path.Combine(root, "elicitor"));
			File.Copy(Path.Combine(Programs.Here, "SearchElicitor.exe"), Path.Combine(root, "elicitor/SearchElicitor.exe"));
			File.Copy(Path.Combine(Programs.Here, "Opt.exe"), Path.Combine(root, "lib/Opt.exe"));
			// chmod is run directly, not through mono, so managed is false.
			Programs.Run("/bin/chmod", "+x " + Path.Combine(root, "lib/Opt.exe"), root, null, false);
			return root;
		}

		static string[] Ask(string root, string questions)
		{
			// Each call overwrites the list, so a root can be asked again.
			File.WriteAllText(Path.Combine(root, "temp/elicitationList.txt"), questions);
			// The three paths are relative to elicitor/, the working folder; the numbers after
			// them are passed as they stand.
			Programs.Run(Path.Combine(root, "elicitor/SearchElicitor.exe"), "../db/worldstate.stp ../temp/elicitationList.txt ../temp/out.txt 10 1 0 0.01 0.5 1 5 1 100",
				Path.Combine(root, "elicitor"), null);
			return File.ReadAllLines(Path.Combine(root, "temp/out.txt"));
		}

		[Fact]
		public void RanksTheQuestionsOfTheElicitorsList()
		{
			// The blank lines between questions are input only: three questions come back as three
			// lines.
			string[] ranked = Ask(NewRoot(), "[Administrator][capacity][r2][e1][1.28][property]\n\n"
				+ "[Administrator][capacity][r3][e2][0.5][property]\n\n[Administrator][projector][r1][multi][1][property]\n");
			Assert.Equal(3, ranked.Length);
			Assert.Contains("[Administrator][capacity][r3][e2][0.5][property]", ranked);	// unknown: always worth asking
			Assert.Contains("[Administrator][capacity][r2][e1][1.28][property]", ranked);	// its PUD sums to 1 only in floating point
			Assert.Contains("[Administrator][projector][r1][multi][1][property]", ranked);
		}

		[Fact]
		public void AsksAboutAMissingPropertyOrNode()
		{
			// A property that r1 lacks and a node the world state lacks are both returned, with
			// the missing property ranked first.
			string[] ranked = Ask(NewRoot(), "[Administrator][stage][r1][e1][1][property]\n[Administrator][capacity][r9][e1][1][property]\n");
			Assert.Equal(2, ranked.Length);
			Assert.Equal("[Administrator][stage][r1][e1][1][property]", ranked[0]);
		}
	}
}

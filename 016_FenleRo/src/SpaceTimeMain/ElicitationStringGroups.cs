using System;

namespace SpaceTimeMain
{
	partial class ElicitationStringBuilder
	{
		// A line of the elicitors' list, [person][preference][room][assignmentId][value][questionType],
		// as a string group; any other line (such as the blank ones between questions) gives an empty group.
		private OldStringGroup BuildStringGroup(string line)
		{
			string[] fields = line.Trim().Split(new char[] { '[', ']' }, StringSplitOptions.RemoveEmptyEntries);
			// Empty brackets vanish under RemoveEmptyEntries, so a line with an empty field has
			// fewer than six and gives an empty group.
			if (fields.Length != 6)
				return new OldStringGroup();
			return new OldStringGroup(fields[0], fields[3], fields[2], fields[1], fields[1], "", "", "", fields[4], fields[5]);
		}
	}
}

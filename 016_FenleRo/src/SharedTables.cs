/*
 * Two process-wide static Hashtables shared by every caller; both hold null until something
 * assigns them.
 */
using System.Collections;

internal class SharedTables
{
    internal static Hashtable FirstTable;
    internal static Hashtable SecondTable;
}

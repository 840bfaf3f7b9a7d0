/*
 * Kinds of change to an entry, where add, delete and modify map to 0, 1 and 2.
 */
namespace SpaceTimeMain
{
    public enum ChangeType { add, delete, modify };

}

/*
 * A keyed store contract for adding a pair, counting entries, fetching by key and testing whether
 * a key exists.
 */
namespace SpaceTimeMain
{
    public interface STMHashtable
    {
        void Add(object key, object val);
        int Count();
        object GetObj(object key);
        bool ContainsKey(object key);
    }
}

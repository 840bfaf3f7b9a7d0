/*
 * Rule abstraction exposing a name as its only member.
 */
namespace DynamicLearning.DefaultRulesAdapter
{
    public interface Rule
    {
        string Name { get; }
    }
}

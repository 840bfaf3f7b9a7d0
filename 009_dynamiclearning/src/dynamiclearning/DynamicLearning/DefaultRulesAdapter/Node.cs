/*
 * Node abstraction exposing a name as its only member.
 */
namespace DynamicLearning.DefaultRulesAdapter
{
    public interface Node
    {
        string Name { get; }
    }
}

/*
 * Returns the learned effect that a given rule has on one named property.
 */
namespace DynamicLearning.DefaultRulesAdapter
{
    public interface DefaultRuleLearning
    {
        Effect getLearnedEffect(Rule rule, string propName);
    }
}

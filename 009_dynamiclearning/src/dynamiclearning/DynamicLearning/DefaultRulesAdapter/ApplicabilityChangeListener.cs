/*
 * Callback contract for when a rule starts or stops applying to a node.
 */
namespace DynamicLearning.DefaultRulesAdapter
{
    public interface ApplicabilityChangeListener
    {
        void ApplicabilityStarted(Node node, Rule rule);
        void ApplicabilityStopped(Node node, Rule rule);
    }
}

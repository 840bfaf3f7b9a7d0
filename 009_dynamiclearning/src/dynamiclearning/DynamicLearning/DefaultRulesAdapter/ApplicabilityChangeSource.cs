/*
 * Lets listeners register and unregister for notifications when a rule starts or stops applying to
 * a node.
 */
namespace DynamicLearning.DefaultRulesAdapter
{
    public interface ApplicabilityChangeSource
    {
        void AddApplicabilityChangeListener(ApplicabilityChangeListener acl);
        void RemoveApplicabilityChangeListener(ApplicabilityChangeListener acl);
    }
}

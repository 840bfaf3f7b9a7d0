/*
 * Pairs a property name with the uncertainty distribution data learned for it.
 */
using SpaceTime.DataModel;

namespace DynamicLearning.DefaultRulesAdapter
{
    public interface Effect
    {
        string PropName { get; }
        UncertaintyDistributionData learnedPUD { get; }
    }
}

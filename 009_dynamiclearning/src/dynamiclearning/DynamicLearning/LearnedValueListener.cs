/*
 * Interface with one callback that takes a node and a property name.
 */
namespace DynamicLearning
{
	public interface LearnedValueListener
	{
        void learnedPropertyValue(Node n, string propName);
    }
}

/*
 * Declares an empty class in the UncertainMath namespace, with no members.
 */
namespace UncertainMath {
    public class UncertainMathRoot {
    }

}

/*
 * Names the stages an expression can pass through, from created to evaluated.
 */
namespace vCalculator.Enums
{
    public enum ExpressionStatus:int
    {
        Created,
        Checked,
        Parsed,
        Evaluated
    }
}

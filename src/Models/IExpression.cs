/*
 * Defines the model contract that turns expression text into a number.
 */
namespace vCalculator.Models
{
    public delegate void ExpressionEvaluatedHandler(Expression expr);

    public interface IExpression
    {
        double EvaluateExpression(string expression);
    }
}

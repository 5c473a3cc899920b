/*
 * Classifies whole words of an expression: an Operand, or one of the bracket, arithmetic,
 * comparison and logical operators.
 */
namespace vCalculator.Enums
{
    public enum WordType : int
    {
        Operand,
        Addition,
        Subtract,
        Divide,
        Modulus,
        Multiply,
        Power,
        SquareRoot,
        Factorial,
        OpenBracket,
        CloseBracket,
        Equal ,
        Bigger ,
        Smaller ,
        And ,
        Or ,
        BiggerEqual ,
        SmallerEqual , 
        NotEqual 
    }

}

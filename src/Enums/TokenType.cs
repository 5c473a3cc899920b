/*
 * Classifies single tokens of expression text: digits, the decimal point, brackets, arithmetic,
 * comparison and logical operators, and an Illegal marker.
 */
namespace vCalculator.Enums
{
    public enum TokenType : int
    {
        Digit,
        Point,
        OpenBracket,
        CloseBracket,
        Addition,
        Subtract,
        Divide,
        Modulus,
        Multiply,
        Power,
        SquareRoot,
        Factorial,
        Illegal,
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

/*
 * Represents one token of a calculator expression: either a numeric operand or an operator, with a
 * precedence that CompareTo uses to order operators. The constructor sets the kind and derives the
 * value or priority from it. The fields are never assigned anywhere else, so an instance does not
 * change after it is built. The overloaded operators take operand Words and return a new operand
 * Word holding the result, so arithmetic, comparison and logic all produce numbers, with 1 for
 * true and 0 for false. ToString turns a Word back into its display symbol.
 */
using System;
using vCalculator.Enums;

namespace vCalculator.Models
{
    /// <summary>
    /// A value type, so each copy carries its own kind, value and priority; default(Word) leaves
    /// both OperandValue and Priority null.
    /// </summary>
    public struct Word:IComparable<Word>
    {
        private WordType                    _WordType;
        /// <summary>
        /// Set only for operands, where the constructor turns a null argument into 0.
        /// </summary>
        private System.Nullable<Double>     _OperandValue;
        /// <summary>
        /// Precedence for binary operators, from 0 (comparisons and logic) to 3 (power); null for
        /// operands and for every kind the constructor switch does not list, such as brackets,
        /// square root and factorial.
        /// </summary>
        private System.Nullable<Int32>      _Priority;

        public WordType                     WordType    
        {
            get { return _WordType; }
        }
        public System.Nullable<Double>      OperandValue  
        {
            get { return _OperandValue; }
        }
        public System.Nullable<Int32>       Priority    
        {
            get { return _Priority; }
        }
        
        /// <summary>
        /// The operand argument is read only for WordType.Operand and ignored for every other kind,
        /// so new Word(5, WordType.Addition) carries no value, just priority 1.
        /// </summary>
        public Word(System.Nullable<Double> operand, WordType wordType)
        {
            _WordType = wordType;
            _OperandValue = null;
            _Priority = null;

            // A higher priority binds tighter: in 2 + 3 * 4 the Multiply word (2) compares greater
            // than the Addition word (1).
            switch (_WordType)
            {
                case WordType.Operand:
                    if (operand != null)
                    {
                        _OperandValue = operand;
                    }
                    else
                    {
                        // A null operand becomes 0 so that an Operand word built here always has a
                        // value, which ToString and the operators read without checking.
                        _OperandValue = 0;
                    }
                    break;

                case WordType.Equal:
                    _Priority = 0;
                    break;

                case WordType.NotEqual:
                    _Priority = 0;
                    break;

                case WordType.Bigger:
                    _Priority = 0;
                    break;

                case WordType.Smaller:
                    _Priority = 0;
                    break;

                case WordType.BiggerEqual:
                    _Priority = 0;
                    break;

                case WordType.SmallerEqual:
                    _Priority = 0;
                    break;

                case WordType.And:
                    _Priority = 0;
                    break;

                case WordType.Or:
                    _Priority = 0;
                    break;

                case WordType.Addition:
                    _Priority = 1;
                    break;

                case WordType.Subtract:
                    _Priority = 1;
                    break;
                    
                case WordType.Divide:
                    _Priority = 2;
                    break;

                case WordType.Modulus:
                    _Priority = 2;
                    break;

                case WordType.Multiply:
                    _Priority = 2;
                    break;

                case WordType.Power:
                    _Priority = 3;
                    break;
            }
        }

        #region Interface IComparable Members
        /// <summary>
        /// Orders operators by Priority alone and returns 1, -1 or 0, so Divide and Multiply
        /// compare as 0. Both words need a priority: a null on this side throws
        /// InvalidOperationException and on the other side ArgumentException, so operands,
        /// brackets, square root and factorial cannot be compared.
        /// </summary>
        public Int32 CompareTo(Word other)
        {
            if (this.Priority  == null) throw new InvalidOperationException("Данное слово не имеет приоритета");
            if (other.Priority == null) throw new ArgumentException("Сравниваемое слово не имеет приоритета");

            // Both priorities are non-null at this point, so the lifted comparisons behave like
            // plain integer comparisons.
            if (this.Priority > other.Priority) return  1;
            if (this.Priority < other.Priority) return -1;
                                                return  0;
        }
        #endregion

        #region Overriding Methods
        /// <summary>
        /// Gives the display symbol of an operator, or the operand value formatted by
        /// Double.ToString in the current culture; kinds missing from the switch give an empty
        /// string.
        /// </summary>
        public override String ToString()
        {
            switch (WordType)
            {   
                // For operands built by the constructor the value is always set, so .Value does
                // not throw here.
                case WordType.Operand       : return OperandValue.Value.ToString();
                case WordType.Addition      : return "+";
                case WordType.Subtract      : return "-";
                case WordType.Divide        : return "/";
                case WordType.Multiply      : return "*";
                case WordType.Power         : return "^";
                case WordType.OpenBracket   : return "(";
                case WordType.CloseBracket  : return ")";
                case WordType.Modulus       : return "%";
                case WordType.SquareRoot    : return "√";
                case WordType.Factorial     : return "!";
                case WordType.And           : return "&";
                case WordType.Bigger        : return ">";
                case WordType.Or            : return "|";
                case WordType.Smaller       : return "<";
                case WordType.Equal         : return "=";
                case WordType.BiggerEqual   : return ">=";
                case WordType.SmallerEqual  : return "<=";
                case WordType.NotEqual      : return "!=";
                default                     : return "";
            }
        }
        #endregion

        #region static Methods
        /// <summary>
        /// Рекурсивный факториал fact!
        /// </summary>
        /// <param name="fact">Факториал</param>
        /// <returns>Результат</returns>
        static private Int32 GetFactorial(Int32 fact)
        {
            // This check sits before the try block, so its message is not replaced by the catch
            // below.
            if (fact < 0) throw new ArgumentException("Отрицательный факториал невозможно расчитать");
            try
            {
                // Recursion ends at 0! = 1; for 4 the calls unwind as 4*3*2*1*1 = 24.
                if (fact == 0)
                    return 1;

                else
                    return checked(fact * GetFactorial(fact - 1));
            }
            catch
            {
                // Any failure, mainly the OverflowException from the checked multiplication, is
                // reported as ArgumentException. Int32 holds up to 12! = 479001600, while 13! =
                // 6227020800 exceeds 2147483647, so an input of 13 or more ends here.
                throw new ArgumentException("Переполнение буфера");
            }
        }
        #endregion

        #region Operators Overloading
        /// <summary>
        /// Factorial of an operand. The checked cast to Int32 truncates toward zero (3.9 gives 3! =
        /// 6). A value outside the Int32 range, or NaN, throws OverflowException before
        /// GetFactorial runs.
        /// </summary>
        static public Word operator ! (Word operand1)
        {
            if (operand1.WordType != WordType.Operand) throw new ArgumentException("Учавствующие слова не являются операндами");

            Int32 factorialResult = GetFactorial(checked((Int32)operand1.OperandValue));

            // The Int32 result is widened to Double for the new operand Word.
            return new Word(factorialResult, WordType.Operand);
        }

        /// <summary>
        /// Отрицат. число
        /// </summary>
        static public Word operator - (Word operand1)
        {
            if (operand1.WordType != WordType.Operand) throw new ArgumentException("Учавствующие слова не являются операндами");

            // Unary minus, used for negative numbers such as -5; it flips the sign of the stored
            // double.
            Double operandResult = -((Double)operand1.OperandValue);

            return new Word(operandResult, WordType.Operand);
        }

        /// <summary>
        /// Each binary operator first requires both words to be operands; passing an operator word
        /// throws ArgumentException.
        /// </summary>
        static public Word operator - (Word operand1, Word operand2)
        {
            if (!(operand1.WordType == WordType.Operand && operand2.WordType == WordType.Operand)) throw new ArgumentException("Учавствующие слова не являются операндами");

            Double operandResult;
            try
            {
                // Double arithmetic follows IEEE 754 and does not throw on overflow: 1e308 -
                // (-1e308) gives positive infinity.
                operandResult = ((Double)operand1.OperandValue - (Double)operand2.OperandValue);
            }
            catch
            {
                throw new ArgumentException("Переполнение буфера");
            }

            return new Word(operandResult, WordType.Operand);
        }

        static public Word operator + (Word operand1, Word operand2)
        {
            if (!(operand1.WordType == WordType.Operand && operand2.WordType == WordType.Operand)) throw new ArgumentException("Учавствующие слова не являются операндами");

            Double operandResult;
            try
            {
                operandResult = ((Double)operand1.OperandValue + (Double)operand2.OperandValue);
            }
            catch
            {
                throw new ArgumentException("Переполнение буфера");
            }
            
            return new Word(operandResult, WordType.Operand);
        }

        static public Word operator / (Word operand1, Word operand2)
        {
            if (!(operand1.WordType == WordType.Operand && operand2.WordType == WordType.Operand)) throw new ArgumentException("Учавствующие слова не являются операндами");

            Double operandResult;
            try
            {
                // Division by zero gives infinity or NaN, not an exception: 1 / 0 is positive
                // infinity and 0 / 0 is NaN.
                operandResult = ((Double)operand1.OperandValue / (Double)operand2.OperandValue);
            }
            catch
            {
                throw new ArgumentException("Переполнение буфера");
            }
            
            return new Word(operandResult, WordType.Operand);
        }

        static public Word operator % (Word operand1, Word operand2)
        {
            if (!(operand1.WordType == WordType.Operand && operand2.WordType == WordType.Operand)) throw new ArgumentException("Учавствующие слова не являются операндами");

            Double operandResult;
            try
            {
                // The remainder keeps the sign of the left operand and works on fractions: 7.5 % 2
                // is 1.5, -7 % 3 is -1, and x % 0 is NaN.
                operandResult = ((Double)operand1.OperandValue % (Double)operand2.OperandValue);
            }
            catch
            {
                throw new ArgumentException("Переполнение буфера");
            }
            
            return new Word(operandResult, WordType.Operand);
        }

        static public Word operator * (Word operand1, Word operand2)
        {
            if (!(operand1.WordType == WordType.Operand && operand2.WordType == WordType.Operand)) throw new ArgumentException("Учавствующие слова не являются операндами");

            Double operandResult;
            try
            {
                operandResult = ((Double)operand1.OperandValue * (Double)operand2.OperandValue);
            }
            catch
            {
                throw new ArgumentException("Переполнение буфера");
            }
            
            return new Word(operandResult, WordType.Operand);
        }

        static public Word operator ^ (Word operand1, Word operand2)
        {
            if (!(operand1.WordType == WordType.Operand && operand2.WordType == WordType.Operand)) throw new ArgumentException("Учавствующие слова не являются операндами");

            Double operandResult;
            try
            {
                // Math.Pow returns NaN for a negative base with a fractional exponent, e.g. (-8) ^
                // 0.5.
                operandResult = System.Math.Pow((Double)operand1.OperandValue, (Double)operand2.OperandValue);
            }
            catch
            {
                throw new ArgumentException("Переполнение буфера");
            }
            
            return new Word(operandResult, WordType.Operand);
        }

        /// <summary>
        /// The ~ operator computes a square root; a negative operand gives NaN.
        /// </summary>
        static public Word operator ~ (Word operand1)
        {
            if (operand1.WordType != WordType.Operand) throw new ArgumentException("Учавствующие слова не являются операндами");

            Double operandResult;
            try
            {
                operandResult = System.Math.Sqrt((Double)operand1.OperandValue);
            }
            catch
            {
                throw new ArgumentException("Переполнение буфера");
            }
                
            return new Word(operandResult, WordType.Operand);
        }

        /// <summary>
        /// Comparisons return a Word, not a bool, so their 1 or 0 can feed further operators. C#
        /// requires these operators in pairs, so &lt;, &gt;, &lt;=, &gt;= and ==, != are all
        /// defined.
        /// </summary>
        static public Word operator < (Word operand1, Word operand2)
        {
            if (!(operand1.WordType == WordType.Operand && operand2.WordType == WordType.Operand)) throw new ArgumentException("Учавствующие слова не являются операндами");

            // A lifted nullable comparison; NaN on either side makes it false, so NaN < 1 gives 0.
            Double operandResult = (operand1.OperandValue < operand2.OperandValue) ? 1 : 0;
            return new Word(operandResult, WordType.Operand);
        }

        static public Word operator <= (Word operand1, Word operand2)
        {
            if (!(operand1.WordType == WordType.Operand && operand2.WordType == WordType.Operand)) throw new ArgumentException("Учавствующие слова не являются операндами");

            Double operandResult = (operand1.OperandValue <= operand2.OperandValue) ? 1 : 0;
            return new Word(operandResult, WordType.Operand);
        }

        static public Word operator > (Word operand1, Word operand2)
        {
            if (!(operand1.WordType == WordType.Operand && operand2.WordType == WordType.Operand)) throw new ArgumentException("Учавствующие слова не являются операндами");

            Double operandResult = (operand1.OperandValue > operand2.OperandValue) ? 1 : 0;
            return new Word(operandResult, WordType.Operand);
        }

        static public Word operator >= (Word operand1, Word operand2)
        {
            if (!(operand1.WordType == WordType.Operand && operand2.WordType == WordType.Operand)) throw new ArgumentException("Учавствующие слова не являются операндами");

            Double operandResult = (operand1.OperandValue >= operand2.OperandValue) ? 1 : 0;
            return new Word(operandResult, WordType.Operand);
        }

        static public Word operator != (Word operand1, Word operand2)
        {
            if (!(operand1.WordType == WordType.Operand && operand2.WordType == WordType.Operand)) throw new ArgumentException("Учавствующие слова не являются операндами");

            // With NaN on either side this is true, so NaN != NaN gives 1 while NaN == NaN gives
            // 0.
            Double operandResult = (operand1.OperandValue != operand2.OperandValue)? 1 : 0;
            return new Word(operandResult, WordType.Operand);
        }

        /// <summary>
        /// Because == returns a Word, a == b cannot be used as an if condition. Comparing an
        /// operator word with == throws ArgumentException instead of giving false, so checks on the
        /// kind must use WordType.
        /// </summary>
        static public Word operator == (Word operand1, Word operand2)
        {
            if (!(operand1.WordType == WordType.Operand && operand2.WordType == WordType.Operand)) throw new ArgumentException("Учавствующие слова не являются операндами");

            Double operandResult = (operand1.OperandValue==operand2.OperandValue) ? 1 : 0;
            return new Word(operandResult, WordType.Operand);
        }

        static public Word operator & (Word operand1, Word operand2)
        {
            if (!(operand1.WordType == WordType.Operand && operand2.WordType == WordType.Operand)) throw new ArgumentException("Учавствующие слова не являются операндами");
            
            // Any non-zero value counts as true: 2 & 0.5 gives 1 and 3 & 0 gives 0. NaN is
            // non-zero, so it also counts as true.
            Double operandResult = (operand1.OperandValue!=0 && operand2.OperandValue!=0) ? 1 : 0;
            return new Word(operandResult, WordType.Operand);
        }

        static public Word operator | (Word operand1, Word operand2)
        {
            if (!(operand1.WordType == WordType.Operand && operand2.WordType == WordType.Operand)) throw new ArgumentException("Учавствующие слова не являются операндами");

            // True when at least one side is non-zero: 0 | -4 gives 1, while 0 | 0 gives 0.
            Double operandResult = (operand1.OperandValue!=0 || operand2.OperandValue!=0) ? 1 : 0;
            return new Word(operandResult, WordType.Operand);
        }
        #endregion
    }
}

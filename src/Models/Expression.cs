/*
 * Turns calculator text into a double in three passes. Check maps each character to a token. Parse
 * merges runs of digits and points into operand words and maps every other token by name to a
 * word. A recursive descent over those words then computes the value. EvaluateBinary and
 * EvaluateUnary call each other through brackets and share _Words and _Position, which
 * EvaluateExpression resets on every call before the descent starts. Errors these passes find are
 * thrown as ArgumentException with a message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using vCalculator.Enums;

namespace vCalculator.Models
{
    /// <summary>
    /// Evaluates expression text in the order of ExpressionStatus: the text is checked into
    /// tokens, the tokens are parsed into words, and the words are evaluated with Word's own
    /// operators and priorities.
    /// </summary>
    public class Expression : IExpression
    {
        /// <summary>
        /// The words of the current expression and the index of the next unread one; both outlive a
        /// call and are rebuilt by each EvaluateExpression.
        /// </summary>
        private List<Word> _Words;
        private Int32 _Position;

        public double EvaluateExpression(string expression)
        {
            _Words = Parse(Check(expression));
            _Position = 0;

            // The top-level chain stops at the end of the words or at the first word that is
            // neither taken as an operand nor has a priority.
            Word result = EvaluateBinary();
            // Leftover words mean the text did not end where the chain did: '2)' leaves a ')' and
            // gets the extra-bracket message, while '2(3)' leaves a '(' and gets the
            // missing-operator message.
            if (_Position < _Words.Count)
            {
                if (_Words[_Position].WordType == WordType.CloseBracket) throw new ArgumentException("Лишняя закрывающая скобка");
                throw new ArgumentException("Пропущен оператор");
            }
            return result.OperandValue.Value;
        }

        #region Checking
        /// <summary>
        /// Reads the text into tokens, each with its first character; &gt;= &lt;= != are one token each.
        /// </summary>
        private static List<KeyValuePair<TokenType, Char>> Check(String text)
        {
            // Null and empty text are rejected here, before any token exists.
            if (String.IsNullOrEmpty(text)) throw new ArgumentException("Пустое выражение");

            List<KeyValuePair<TokenType, Char>> tokens = new List<KeyValuePair<TokenType, Char>>();
            for (Int32 i = 0; i < text.Length; i++)
            {
                TokenType tokenType;
                Char symbol = text[i];
                // One-character lookahead, needed because '!', '>' and '<' change meaning when '='
                // follows; the bound check keeps it inside the text at the last character.
                Boolean beforeEqual = (i + 1 < text.Length && text[i + 1] == '=');

                // Only the ASCII digits '0' to '9' count as digits.
                if (symbol >= '0' && symbol <= '9') tokenType = TokenType.Digit;
                else switch (symbol)
                {
                    case '.': tokenType = TokenType.Point;        break;
                    case '(': tokenType = TokenType.OpenBracket;  break;
                    case ')': tokenType = TokenType.CloseBracket; break;
                    case '+': tokenType = TokenType.Addition;     break;
                    case '-': tokenType = TokenType.Subtract;     break;
                    case '/': tokenType = TokenType.Divide;       break;
                    case '%': tokenType = TokenType.Modulus;      break;
                    case '*': tokenType = TokenType.Multiply;     break;
                    case '^': tokenType = TokenType.Power;        break;
                    case '√': tokenType = TokenType.SquareRoot;   break;
                    case '=': tokenType = TokenType.Equal;        break;
                    case '&': tokenType = TokenType.And;          break;
                    case '|': tokenType = TokenType.Or;           break;
                    case '!': tokenType = beforeEqual ? TokenType.NotEqual     : TokenType.Factorial; break;
                    case '>': tokenType = beforeEqual ? TokenType.BiggerEqual  : TokenType.Bigger;    break;
                    case '<': tokenType = beforeEqual ? TokenType.SmallerEqual : TokenType.Smaller;   break;
                    // Anything unlisted, spaces and letters included, is Illegal; '2a', for
                    // example, stops at 'a'.
                    default : tokenType = TokenType.Illegal;      break;
                }

                if (tokenType == TokenType.Illegal) throw new ArgumentException("Недопустимый символ '" + symbol + "'");
                tokens.Add(new KeyValuePair<TokenType, Char>(tokenType, symbol));
                // Two-character tokens skip the '=' they absorbed, so '2>=2' gives Digit,
                // BiggerEqual, Digit rather than an extra Equal; the token keeps only its first
                // character.
                if (tokenType == TokenType.NotEqual || tokenType == TokenType.BiggerEqual || tokenType == TokenType.SmallerEqual) i++;
            }
            return tokens;
        }
        #endregion

        #region Parsing
        /// <summary>
        /// Joins digits and points into one operand, read the same in every culture; every other
        /// token becomes the word of the same name.
        /// </summary>
        private static List<Word> Parse(List<KeyValuePair<TokenType, Char>> tokens)
        {
            List<Word> words = new List<Word>();
            String number = "";
            foreach (KeyValuePair<TokenType, Char> token in tokens)
            {
                if (token.Key == TokenType.Digit || token.Key == TokenType.Point)
                {
                    // Digits and points pile up without checks; '1.2.3' becomes one string here
                    // and is rejected only in ParseNumber.
                    number += token.Value;
                    continue;
                }
                // Any other token first closes the pending number, so words keep the order of the
                // text.
                if (number != "") words.Add(ParseNumber(number));
                number = "";
                // Maps by enum name, which needs WordType to declare a member named like every
                // TokenType that reaches this line.
                words.Add(new Word(null, (WordType)Enum.Parse(typeof(WordType), token.Key.ToString())));
            }
            // Flushes a number that ends the text, as the 3 in '2+3'.
            if (number != "") words.Add(ParseNumber(number));
            return words;
        }

        private static Word ParseNumber(String number)
        {
            Double value;
            // InvariantCulture fixes '.' as the decimal separator whatever the thread culture; the
            // string holds only digits and points, and more than one point makes the parse fail.
            if (!Double.TryParse(number, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out value))
                throw new ArgumentException("Неверное число " + number);
            return new Word(value, WordType.Operand);
        }
        #endregion

        #region Evaluating
        /// <summary>
        /// A chain of operands joined by binary operators; an operator is applied once the next
        /// one does not outrank it, so operators of equal priority go from left to right.
        /// </summary>
        private Word EvaluateBinary()
        {
            // Each call, including every one made for a bracket, gets its own stacks, so an inner
            // chain is fully reduced before the outer one sees it.
            Stack<Word> operands = new Stack<Word>();
            Stack<Word> operators = new Stack<Word>();

            operands.Push(EvaluateUnary());
            // A non-null Priority marks a binary operator. A '-' is read here as binary because
            // EvaluateUnary has already taken the operand before it.
            while (_Position < _Words.Count && _Words[_Position].Priority != null)
            {
                Word binary = _Words[_Position++];
                // In '8-2-1' the waiting '-' does not rank below the arriving one, so 8-2=6 is
                // applied first and the end gives 6-1=5. In '2+3*4' the '+' waits until 3*4=12,
                // and then 2+12=14.
                while (operators.Count > 0 && operators.Peek().CompareTo(binary) >= 0)
                {
                    Apply(operands, operators.Pop());
                }
                operators.Push(binary);
                operands.Push(EvaluateUnary());
            }
            // Remaining operators are applied top first, so the highest-ranked and rightmost go
            // first.
            while (operators.Count > 0)
            {
                Apply(operands, operators.Pop());
            }
            // There is one more operand than operators, and each Apply pops two and pushes one, so
            // exactly one is left.
            return operands.Pop();
        }

        /// <summary>
        /// An operand or a bracket with the signs and square roots before it and the factorials
        /// after it.
        /// </summary>
        private Word EvaluateUnary()
        {
            // Running out of words where an operand is due, as in '2+', gives the missing-operand
            // message.
            if (_Position >= _Words.Count) throw new ArgumentException("Пропущен операнд");

            Word word = _Words[_Position++];
            switch (word.WordType)
            {
                // Sign and root take the whole unary that follows, factorials included, so '-3!'
                // is -(3!) and '2*-3' is 2*(-3).
                case WordType.Subtract  : return -EvaluateUnary();
                case WordType.SquareRoot: return ~EvaluateUnary();
                case WordType.Operand   : break;
                case WordType.OpenBracket:
                    // The inner chain stops at the first word without a priority, which must be
                    // ')'. '()' fails inside because ')' is no operand, and '(2+3' fails the check
                    // below.
                    word = EvaluateBinary();
                    if (_Position >= _Words.Count || _Words[_Position].WordType != WordType.CloseBracket)
                        throw new ArgumentException("Не хватает закрывающей скобки");
                    _Position++;
                    break;
                default: throw new ArgumentException("Пропущен операнд");
            }

            // Factorials repeat left to right and bind tighter than any prefix sign, so '(1+2)!'
            // is 3! = 6.
            while (_Position < _Words.Count && _Words[_Position].WordType == WordType.Factorial)
            {
                _Position++;
                word = !word;
            }
            return word;
        }

        private static void Apply(Stack<Word> operands, Word binary)
        {
            // The right operand is on top, so it is popped first; swapping these pops would turn
            // 8-2 into 2-8.
            Word operand2 = operands.Pop();
            Word operand1 = operands.Pop();
            Word result;
            switch (binary.WordType)
            {
                case WordType.Addition    : result = operand1 +  operand2; break;
                case WordType.Subtract    : result = operand1 -  operand2; break;
                case WordType.Multiply    : result = operand1 *  operand2; break;
                case WordType.Divide      : result = operand1 /  operand2; break;
                case WordType.Modulus     : result = operand1 %  operand2; break;
                case WordType.Power       : result = operand1 ^  operand2; break;
                case WordType.Equal       : result = operand1 == operand2; break;
                case WordType.NotEqual    : result = operand1 != operand2; break;
                case WordType.Bigger      : result = operand1 >  operand2; break;
                case WordType.Smaller     : result = operand1 <  operand2; break;
                case WordType.BiggerEqual : result = operand1 >= operand2; break;
                case WordType.SmallerEqual: result = operand1 <= operand2; break;
                case WordType.And         : result = operand1 &  operand2; break;
                // Every kind not listed above, '|' among them, ends here as Or.
                default                   : result = operand1 |  operand2; break;
            }
            operands.Push(result);
        }
        #endregion
    }
}

/*
 * Runs Expression end to end through EvaluateExpression, with a fresh instance per call. The tests
 * cover operator priorities, numbers read the same in every culture, prefix and postfix operators,
 * comparisons and logic, and the ArgumentException that each kind of bad text raises.
 */
using System;
using System.Globalization;
using System.Threading;
using NUnit.Framework;
using vCalculator.Models;

namespace vCalculator.Tests
{
    [TestFixture]
    public class ExpressionTests
    {
        private static double Evaluate(string text)
        {
            return new Expression().EvaluateExpression(text);
        }

        [Test]
        public void PrioritiesAndBrackets()
        {
            Assert.AreEqual(14, Evaluate("2+3*4"));
            Assert.AreEqual(20, Evaluate("(2+3)*4"));
            Assert.AreEqual(8, Evaluate("2^3"));
            Assert.AreEqual(1, Evaluate("7%3"));
            Assert.AreEqual(5, Evaluate("8-2-1"));
            // '^' is applied before '/' arrives, giving 3^2=9 and 2*9=18, and then 18/3=6.
            Assert.AreEqual(6, Evaluate("2*3^2/3"));
        }

        [Test]
        public void NumbersReadTheSameInEveryCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // ru-RU uses a comma as its decimal separator, so passing here shows that '.' is still
            // read as the point.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
            try
            {
                Assert.AreEqual(3, Evaluate("1.5*2"));
            }
            finally
            {
                // Restores the culture so later tests on this thread are unaffected.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Test]
        public void UnaryOperators()
        {
            Assert.AreEqual(2, Evaluate("-3+5"));
            Assert.AreEqual(-6, Evaluate("2*-3"));
            Assert.AreEqual(5, Evaluate("√16+1"));
            Assert.AreEqual(4, Evaluate("√(9+7)"));
            Assert.AreEqual(120, Evaluate("5!"));
            Assert.AreEqual(6, Evaluate("(1+2)!"));
        }

        [Test]
        public void ComparisonsAndLogic()
        {
            Assert.AreEqual(0, Evaluate("3>2&2<1"));
            Assert.AreEqual(1, Evaluate("(3>2)|(2<1)"));
            // Word gives comparisons and logic one priority, so this is ((3>2)|2)<1.
            Assert.AreEqual(0, Evaluate("3>2|2<1"));
            Assert.AreEqual(1, Evaluate("2>=2"));
            Assert.AreEqual(1, Evaluate("2<=2"));
            Assert.AreEqual(0, Evaluate("2!=2"));
            Assert.AreEqual(1, Evaluate("2=2"));
            // Gives 1 only if '+' outranks '=', so the text is read as (1+1)=2.
            Assert.AreEqual(1, Evaluate("1+1=2"));
        }

        [Test]
        public void InvalidTextThrowsWithAMessage()
        {
            // Each text fails in a different way: empty text, a missing operand, an unclosed
            // bracket, an extra bracket, an illegal character, a bad number, a missing operator,
            // empty brackets, and '13!', which the factorial is expected to reject.
            foreach (string text in new string[] { "", "2+", "(2+3", "2)", "2a", "1.2.3", "2(3)", "()", "13!" })
            {
                ArgumentException error = Assert.Throws<ArgumentException>(delegate { Evaluate(text); }, text);
                Assert.IsNotEmpty(error.Message, text);
            }
        }
    }
}

/*
 * Drives the real window. Run builds the view, hooks its Shown event and hands it to a Presenter,
 * so the given checks run inside the message loop and Exit is clicked after them. Private controls
 * are read by field name through reflection. A failure caught in the handler is rethrown once the
 * loop has ended.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using vCalculator.Models;
using vCalculator.Presenters;
using vCalculator.Views;

namespace vCalculator.Tests
{
    /// <summary>
    /// The jobs of the running program, joined as Program.Main joins them: a FormMain, an
    /// Expression and a Presenter, whose constructor returns only when the message loop ends.
    /// </summary>
    [TestFixture]
    public class ProgramTests
    {
        /// <summary>
        /// Reads a private FormMain field by name; a wrong name makes GetField return null, and the
        /// call then fails.
        /// </summary>
        private static T Field<T>(FormMain view, string name)
        {
            return (T)typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
        }

        /// <summary>
        /// Runs the program, does the given work once the window is shown, then clicks "Выход".
        /// </summary>
        private static void Run(Action<FormMain> work)
        {
            FormMain view = new FormMain();
            Exception failure = null;
            view.Shown += delegate
            {
                try { work(view); }
                catch (Exception e) { failure = e; }
                // Clicked even after a failure, so the loop ends and the test cannot hang.
                Field<MenuItem>(view, "MenuExit").PerformClick();
            };
            new Presenter(view, new Expression());
            // Rethrows on the test's own call path so NUnit reports the failure.
            if (failure != null) throw failure;
        }

        [Test]
        public void WindowComesUpAndExitEndsTheProgram()
        {
            bool shown = false;
            Run(delegate(FormMain view)
            {
                Assert.IsTrue(view.Visible);
                Assert.AreEqual("Помощь", view.Menu.MenuItems[0].Text);
                Assert.AreEqual("Выход", view.Menu.MenuItems[1].Text);
                Assert.AreEqual("Результат", Field<Label>(view, "LabelResult").Text);
                Assert.AreEqual("Выражение", Field<TextBox>(view, "TextBoxExpression").Text);
                shown = true;
            });
            Assert.IsTrue(shown);
        }

        [Test]
        public void TypedExpressionShowsItsNumberOrItsError()
        {
            Run(delegate(FormMain view)
            {
                TextBox box = Field<TextBox>(view, "TextBoxExpression");
                Label result = Field<Label>(view, "LabelResult");

                // OnGotFocus is protected, so focus is simulated by invoking it on the box through
                // reflection.
                MethodInfo gotFocus = typeof(Control).GetMethod("OnGotFocus", BindingFlags.NonPublic | BindingFlags.Instance);
                gotFocus.Invoke(box, new object[] { EventArgs.Empty });
                // The first focus clears the placeholder text checked in the first test.
                Assert.AreEqual("", box.Text);

                box.Text = "2+3*4";
                gotFocus.Invoke(box, new object[] { EventArgs.Empty });
                Assert.AreEqual("2+3*4", box.Text);
                Assert.AreEqual("14", result.Text);

                box.Text = "2+";
                // No focus this time: changing Text alone updates the label, here with the message
                // EvaluateUnary throws when the words run out.
                Assert.AreEqual("Пропущен операнд", result.Text);
            });
        }

        [Test]
        public void HelpPageShipsBesideTheProgram()
        {
            string program = typeof(Presenter).Assembly.Location;
            // Help.html is looked up under Resources in the directory of the loaded assembly.
            Assert.IsTrue(File.Exists(Path.Combine(Path.GetDirectoryName(program), "Resources", "Help.html")));
        }
    }
}

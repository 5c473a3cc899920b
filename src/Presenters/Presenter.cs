/*
 * Connects a view to an expression model. Each change to the expression text is evaluated, and
 * either the number or the thrown error's message is sent back to the view. Menu clicks open the
 * help page or quit the application. The constructor subscribes both handlers before it starts the
 * message loop, and then blocks while running the view as the main form.
 */
using System;

using System.Reflection;
using System.Diagnostics;
using vCalculator.Interfaces;
using vCalculator.Models;
using vCalculator.Enums;

namespace vCalculator.Presenters
{
    public class Presenter
    {
        private IViewMain _ViewMain;
        public IViewMain ViewMain
        {
            get { return _ViewMain; }
            set { _ViewMain = value; }
        }

        private IExpression _Expression;
        public IExpression Expression
        {
            get { return _Expression; }
            set { _Expression = value; }
        }


        public Presenter(IViewMain viewMain, IExpression modelExpression)
        {
            ViewMain = viewMain;
            Expression = modelExpression;

            ViewMain.MenuActionClick += new MenuActionClickHandler(ViewMain_MenuActionClick);
            viewMain.ExpressionChanged += new ExpressionChangedHandler(viewMain_ExpressionChanged);
            // Blocks until the form closes, so the constructor returns only after the application
            // ends; the view must be a Form or this cast throws.
            System.Windows.Forms.Application.Run((System.Windows.Forms.Form)viewMain);
        }


        void viewMain_ExpressionChanged(string text)
        {
            // Any exception thrown during evaluation is shown in the view as its message, in place
            // of a result.
            try
            {
                ViewMain.SetResult(Expression.EvaluateExpression(text));
            }
            catch (Exception ex)
            {
                ViewMain.SetResult(ex.Message);
            }
        }
        void ViewMain_MenuActionClick(MenuActionType matype)
        {
            string path = Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName;

            // Help.html is looked up in a Resources folder beside the running assembly.
            string filepath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), "Resources", "Help.html");
            switch (matype)
            {
                case MenuActionType.Help:
                    // Asks the operating system to start the help file, passing the argument text
                    // exactly as written.
                    Process.Start(filepath, @"file:%1");
                    break;
                case MenuActionType.Exit:
                    System.Windows.Forms.Application.Exit();
                    break;
                default:
                    break;
            }


        }


    }
}

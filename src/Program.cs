/*
 * Entry point: builds the FormMain view and an Expression model, passes both to a Presenter
 * constructor, and returns once that constructor returns.
 */
using System.Windows.Forms;

using vCalculator.Interfaces;
using vCalculator.Models;
using vCalculator.Views;
using vCalculator.Presenters;

namespace vCalculator
{
    public class Program
    {
          static void Main()
        {
            IViewMain view = new FormMain();
            IExpression expression = new Expression();
            new Presenter(view, expression);
        }
    }
}

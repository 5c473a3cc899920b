/*
 * Defines the view the presenter drives: it shows a numeric result or error text and raises events
 * on expression edits and menu clicks.
 */
using vCalculator.Enums;

namespace vCalculator.Interfaces
{
    public delegate void ExpressionChangedHandler(string text);

    public interface IViewMain
    {
        void SetResult(double result);
        void SetResult(string error);

        void ShowMain();
        void HideMain();

        event ExpressionChangedHandler ExpressionChanged;

        event MenuActionClickHandler MenuActionClick;
    }
}

/*
 * Lists the menu commands a view can report: help and exit.
 */
namespace vCalculator.Enums
{
    public enum MenuActionType : int
    {
        Help,
        Exit
    }
}

/*
 * Declares the callback signature a view uses to report menu commands.
 */
namespace vCalculator.Interfaces
{
    public delegate void MenuActionClickHandler(Enums.MenuActionType matype);
}

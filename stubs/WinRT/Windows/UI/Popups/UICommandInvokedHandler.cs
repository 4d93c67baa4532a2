// Stand-in for Windows.UI.Popups.UICommandInvokedHandler (Windows Runtime).
namespace Windows.UI.Popups
{
    public delegate void UICommandInvokedHandler(IUICommand command);
}

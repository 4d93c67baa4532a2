// Stand-in for Coding4Fun.Toolkit.Controls.PopUpResult (Coding4Fun phone toolkit): how a pop-up was closed.
namespace Coding4Fun.Toolkit.Controls
{
    public enum PopUpResult
    {
        Ok,
        Cancelled,
        UserDismissed,
        NoResponse,
    }
}

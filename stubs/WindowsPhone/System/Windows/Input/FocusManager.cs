// Stand-in for System.Windows.Input.FocusManager (Silverlight for Windows Phone): the control that has focus.
namespace System.Windows.Input
{
    public static class FocusManager
    {
        public static object GetFocusedElement()
        {
            return StandIn.WindowsPhone.FocusTracker.Focused;
        }
    }
}

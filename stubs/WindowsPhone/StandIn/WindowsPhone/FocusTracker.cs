// Stand-in support: which control has focus (GotFocus/LostFocus raised on change).
using System.Windows.Controls;

namespace StandIn.WindowsPhone
{
    public static class FocusTracker
    {
        public static Control Focused { get; private set; }

        public static void SetFocus(Control control)
        {
            if (ReferenceEquals(Focused, control)) return;
            var old = Focused;
            Focused = control;
            old?.RaiseLostFocus();
            control?.RaiseGotFocus();
        }
    }
}

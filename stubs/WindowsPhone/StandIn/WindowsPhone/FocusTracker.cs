// Stand-in support: which control has focus (GotFocus/LostFocus raised on change); the shared
// StandIn.Xaml.Core.FocusTrackerCore for this host's Control.
using System.Windows.Controls;
using StandIn.Xaml.Core;

namespace StandIn.WindowsPhone
{
    public sealed class FocusTracker : FocusTrackerCore<Control>
    {
        private FocusTracker()
        {
        }
    }
}

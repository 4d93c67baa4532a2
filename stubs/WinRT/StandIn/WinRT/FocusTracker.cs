// Stand-in support: which control has focus (GotFocus/LostFocus raised on change); the shared
// StandIn.Xaml.Core.FocusTrackerCore for this host's Control.
using Windows.UI.Xaml.Controls;
using StandIn.Xaml.Core;

namespace StandIn.WinRT
{
    public sealed class FocusTracker : FocusTrackerCore<Control>
    {
        private FocusTracker()
        {
        }
    }
}

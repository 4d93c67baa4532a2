// Stand-in support: the popups that are open (shown above the page; `show` lists them); the shared
// StandIn.Xaml.Core.PopupTrackerCore for this host's Popup.
using Windows.UI.Xaml.Controls.Primitives;
using StandIn.Xaml.Core;

namespace StandIn.WinRT
{
    public sealed class PopupTracker : PopupTrackerCore<Popup>
    {
        private PopupTracker()
        {
        }
    }
}

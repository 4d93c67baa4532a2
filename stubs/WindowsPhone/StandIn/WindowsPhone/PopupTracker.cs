// Stand-in support: the popups that are open (shown above the page; `show` lists them); the shared
// StandIn.Xaml.Core.PopupTrackerCore for this host's Popup.
using System.Windows.Controls.Primitives;
using StandIn.Xaml.Core;

namespace StandIn.WindowsPhone
{
    public sealed class PopupTracker : PopupTrackerCore<Popup>
    {
        private PopupTracker()
        {
        }
    }
}

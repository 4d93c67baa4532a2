// Stand-in support: what the back key does to an open popup (a message box or picker closes; the page is left alone); the shared
// StandIn.Xaml.Core.BackHandlersCore for this host's Popup.
using Windows.UI.Xaml.Controls.Primitives;
using StandIn.Xaml.Core;

namespace StandIn.WinRT
{
    public sealed class BackHandlers : BackHandlersCore<Popup>
    {
        private BackHandlers()
        {
        }
    }
}

using Windows.UI.Xaml.Controls;

namespace Nokia.Entertainment.Music.Client.UserControls
{
    /// <summary>
    /// The compact player that holds the transport controls in the snapped view. Transport
    /// controls inside it keep no keyboard or focus handling of their own (see
    /// PlayerTransportControls).
    /// </summary>
    internal sealed class MiniPlayer : ContentControl
    {
    }
}

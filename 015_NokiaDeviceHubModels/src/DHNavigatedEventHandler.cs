/*
 * Delegate type for handlers that receive a sender and a DHNavigationEventArgs.
 */
using Windows.Foundation.Metadata;

namespace Nokia.DeviceHub.Models
{
    public delegate void DHNavigatedEventHandler(object sender, DHNavigationEventArgs e);
}

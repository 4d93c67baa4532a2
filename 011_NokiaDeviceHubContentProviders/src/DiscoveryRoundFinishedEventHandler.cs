/*
 * Delegate signature for events that pass DiscoveryRoundFinishedEventArgs to subscribers.
 */
namespace Nokia.DeviceHub.ContentProviders
{
    public delegate void DiscoveryRoundFinishedEventHandler(object sender, DiscoveryRoundFinishedEventArgs e);
}

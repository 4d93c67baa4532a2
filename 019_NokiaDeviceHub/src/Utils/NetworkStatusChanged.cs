/*
 * Delegate type for events that report a change in network status.
 */
namespace Nokia.DeviceHub.Utils
{
    public delegate void NetworkStatusChanged(object sender, NetworkStatusChangedEventArgs e);
}

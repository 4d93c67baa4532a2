/*
 * Delegate signature for handlers notified of profile connection changes.
 */
namespace Nokia.DeviceHub.Service
{
    public delegate void ProfileConnectionChangedEvent(object sender, ProfileConnectionChangedEventArgs e);
}

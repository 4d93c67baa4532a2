/*
 * Delegate signature for handlers notified when a device's signal strength changes.
 */
namespace Nokia.DeviceHub.Service
{
    public delegate void SignalStrengthChangedEvent(object sender, SignalStrengthChangedEventArgs e);
}

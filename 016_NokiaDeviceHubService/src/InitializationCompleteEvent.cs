/*
 * Delegate signature for handlers notified when service initialization completes.
 */
namespace Nokia.DeviceHub.Service
{
    public delegate void InitializationCompleteEvent(object sender, DeviceHubServiceEventArgs e);
}

/*
 * Delegate type for handlers that receive DevicePropertiesChangedEventArgs along with the raising
 * object.
 */
namespace Nokia.DeviceHub.Service
{
    public delegate void DevicePropertiesChangedEventHandler(object sender, DevicePropertiesChangedEventArgs e);
}

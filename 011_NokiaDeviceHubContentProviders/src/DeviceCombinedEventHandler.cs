/*
 * Delegate signature for events that pass DeviceCombinedEventArgs to subscribers.
 */
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.Implementation;

namespace Nokia.DeviceHub.ContentProviders
{
    public delegate void DeviceCombinedEventHandler(object sender, DeviceCombinedEventArgs e);
}

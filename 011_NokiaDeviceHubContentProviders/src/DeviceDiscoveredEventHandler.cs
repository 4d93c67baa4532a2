/*
 * Delegate signature for events that pass DeviceDiscoveredEventArgs to subscribers.
 */
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.Implementation;

namespace Nokia.DeviceHub.ContentProviders
{
    public delegate void DeviceDiscoveredEventHandler(object sender, DeviceDiscoveredEventArgs e);
}

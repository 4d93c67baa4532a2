/*
 * Delegate, named DeviceRemovedEvent, for events passing DeviceRemovedEventArgs to subscribers.
 */
using Nokia.DeviceHub.Models.Implementation;

namespace Nokia.DeviceHub.ContentProviders
{
    public delegate void DeviceRemovedEvent(object sender, DeviceRemovedEventArgs e);
}

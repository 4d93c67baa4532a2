/*
 * Delegate type for events raised when a device backing object is removed.
 */
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Utils
{
    public delegate void BackingObjectRemovedEvent(object sender, BackingObjectRemovedForDeviceEventArgs e);
}

/*
 * Delegate type for events raised when a device backing object is added.
 */
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Utils
{
    public delegate void BackingObjectAddedEvent(object sender, BackingObjectChangedEventArgs e);
}

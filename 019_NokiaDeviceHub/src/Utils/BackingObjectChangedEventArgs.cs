using System;
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Utils
{
    /// <summary>
    /// The backing object that was added to the store.
    /// </summary>
    public class BackingObjectChangedEventArgs : EventArgs
    {
        public BackingObjectChangedEventArgs(IDeviceBackingObject backingObject)
        {
            BackingObject = backingObject;
        }

        public IDeviceBackingObject BackingObject { get; private set; }
    }
}

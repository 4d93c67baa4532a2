/*
 * Event data that carries one IDevice, settable only through the constructor, to event handlers.
 */
using System;
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.ContentProviders
{
    public class DeviceCombinedEventArgs : EventArgs
    {
        public DeviceCombinedEventArgs(IDevice device)
        {
            this.Device = device;
        }

        public IDevice Device { get; private set; }
    }
}

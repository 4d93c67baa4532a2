namespace Nokia.DeviceHub.ContentProviders
{
    using System;
    using Nokia.DeviceHub.Models;

    /// <summary>
    /// Device discovered event data
    /// </summary>
    public class DeviceDiscoveredEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceDiscoveredEventArgs" /> class
        /// </summary>
        /// <param name="device">Discovered device</param>
        public DeviceDiscoveredEventArgs(IDevice device)
        {
            // The device is stored as given; a null one is not rejected.
            this.Device = device;
        }

        /// <summary>
        /// Gets or sets the discovered device
        /// </summary>
        public IDevice Device { get; private set; }
    }
}

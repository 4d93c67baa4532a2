namespace Nokia.DeviceHub.ContentProviders
{
    using System;
    using Nokia.DeviceHub.Models;

    /// <summary>
    /// Device removed event data
    /// </summary>
    public class DeviceRemovedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceRemovedEventArgs" /> class
        /// </summary>
        /// <param name="device">Removed device</param>
        /// <param name="isDeviceValid">does device have a sufficient amount of data</param>
        public DeviceRemovedEventArgs(IDevice device, bool isDeviceValid)
        {
            // When isDeviceValid is false, handlers should not draw conclusions about the device's
            // status from it.
            this.Device = device;
            this.IsDeviceValid = isDeviceValid;
        }

        /// <summary>
        /// Gets or sets the removed device
        /// </summary>
        public IDevice Device { get; private set; }

        /// <summary>
        /// are there enough properties on the device to accurately make a decision on current status 
        /// </summary>
        public bool IsDeviceValid { get; private set; }
    }
}

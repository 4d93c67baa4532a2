using System;

namespace Nokia.DeviceHub.Service
{
    /// <summary>
    /// Unload runs in steps: PrepareForUnload starts it, then ReadyForUnload reports whether
    /// unloading may go ahead.
    /// </summary>
    public interface IDeviceHubServiceAdmin
    {
        /// <summary>
        /// Calling this method will starts the process needed for unloading the service
        /// </summary>
        int PrepareForUnload();

        /// <summary>
        /// After calling this method service will be unloaded.
        /// </summary>
        bool ReadyForUnload();

        /// <summary>
        /// Called by server to initialize the service
        /// </summary>
        void ServiceLoaded();

        /// <summary>
        /// Checks if the Device hub service is running
        /// </summary>
        bool IsServiceRunning();

        /// <summary>
        /// Gets the version of the device hub service
        /// </summary>
        Version GetServiceVersion();
    }
}

/*
 * Callback contract that reports a connection attempt's final status together with the device
 * involved.
 */
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Service
{
    public interface IDeviceConnectionCallback
    {
        /// <summary>
        /// Connection finished callback
        /// </summary>
        void Finished(ConnectionStatusType status, IDevice device);
    }
}

/*
 * Updates live tiles for a device, or for the app using the whole DeviceList, with three settable
 * tile text strings.
 */
using Nokia.DeviceHub.Models.Implementation;
using System;

namespace Nokia.DeviceHub.Models
{
    public interface IUpdateTileHelper
    {
        String ConnectedStatusTileText { get; set; }
        String ConnectedTileText { get; set; }
        String DeviceHubTileText { get; set; }

        /// <summary>
        /// Takes both the device and the full list, like UpdateTileForApp, while
        /// UpdateTileForDevice takes the device alone.
        /// </summary>
        void UpdateTileFor(IDevice device, DeviceList devices);
        
        void UpdateTileForDevice(IDevice device);

        void UpdateTileForApp(IDevice device, DeviceList devices);
    }
}

/*
 * Remembers three tile text strings and forwards device and app tile updates to the shell tile
 * manager. The properties are passed as the connected-status, devices-connected and tile-title
 * strings, so they should be set before the app tile is updated.
 */
using Nokia.DeviceHub.BackgroundBLEDevices;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.AccessWrappers;
using Nokia.DeviceHub.Models.Implementation;
using Windows.Storage;

namespace Nokia.DeviceHub.Utils
{
    public class UpdateTileHelper : IUpdateTileHelper
    {
        /// <summary>
        /// Format string with {0} for the single connected device's nickname.
        /// </summary>
        public string ConnectedStatusTileText { get; set; }

        /// <summary>
        /// Format string with {0} for the number of connected devices.
        /// </summary>
        public string ConnectedTileText { get; set; }

        public string DeviceHubTileText { get; set; }

        private ShellTileManager shellTileManager;

        public UpdateTileHelper(ShellTileManager inShellTileManager)
        {
            shellTileManager = inShellTileManager;
        }

        public void UpdateTileForDevice(IDevice device)
        {
            shellTileManager.UpdateTileForDevice(device);
        }

        public void UpdateTileForApp(IDevice device, DeviceList devices)
        {
            shellTileManager.UpdateTileForApp(device, devices, ConnectedStatusTileText, ConnectedTileText, DeviceHubTileText);
        }

        /// <summary>
        /// Updates the device tile before the app tile, so the registry write for the device
        /// happens first.
        /// </summary>
        public void UpdateTileFor(IDevice device, DeviceList devices)
        {
            UpdateTileForDevice(device);
            UpdateTileForApp(device, devices);
        }
    }

}

using System;
using System.Threading.Tasks;
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Service
{
    /// <summary>
    /// Main service facade: properties, collections, pairing and connection, plus lifecycle; it is
    /// disposable.
    /// </summary>
    public interface IDeviceHubService
        : IDeviceProperties, IDeviceCollections, IBluetoothDevicePairing, IBluetoothConnection, IDisposable
    {
        /// <summary>
        /// Settable switch for location use, which feeds the LastFoundAt property.
        /// </summary>
        bool IsLocationUsageEnabled { get; set; }

        /// <summary>
        /// Exposes the lower-level Bluetooth component behind this facade.
        /// </summary>
        IDeviceHubBluetoothService BluetoothService { get; }

        /// <summary>
        /// Get the version of OBA.
        /// </summary>
        Version GetOBAVersion();

        /// <summary>
        /// Check if service is running
        /// </summary>
        bool IsServiceRunning();

        /// <summary>
        /// Launches the given uri
        /// </summary>
        int LaunchUri(string uri);

        /// <summary>
        /// Setting the extension type to be launched when a device connects
        /// </summary>
        int SetTriggerExtension(string extension);

        /// <summary>
        /// Get services version
        /// </summary>
        Version GetServiceVersion();

        /// <summary>
        /// Get bluetooth state.
        /// </summary>
        Task<bool> IsBluetoothEnabled();

        /// <summary>
        /// Set bluetooth state.
        /// </summary>
        bool EnableBluetoothRadio(bool flag);

        /// <summary>
        /// Loads the resources and setupts the service
        /// </summary>
        void Load();

        /// <summary>
        /// Stops the service and releases the resources
        /// </summary>
        void Unload();
    }
}

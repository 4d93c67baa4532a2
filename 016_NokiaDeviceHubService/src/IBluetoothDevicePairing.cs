using System.Threading.Tasks;
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Service
{
    /// <summary>
    /// Pairing half of the service contract; IDeviceHubService combines it with the property,
    /// collection and connection contracts.
    /// </summary>
    public interface IBluetoothDevicePairing
    {
        /// <summary>
        /// Get the device pair status
        /// </summary>
        bool IsPairing { get; }

        /// <summary>
        /// Check if the given device required pairing
        /// </summary>
        Task<bool> PairingRequired(IDevice device);

        /// <summary>
        /// Set pairing callback, will be called after devices have been paired
        /// </summary>
        void SetPairingCallback(IDevicePairedCallback devicePairedCallback);

        /// <summary>
        /// Pair a device with system
        /// </summary>
        bool PairDevice(IDevice device);

        /// <summary>
        /// Unpair with device
        /// </summary>
        void UnpairDevice(string bluetoothAddress);

        /// <summary>
        /// Accept incoming device pair with PINCode if needed
        /// </summary>
        void AcceptPairing(int accept, string pinCode);

        /// <summary>
        /// Cancel pairing with device
        /// </summary>
        void CancelPairing();
    }
}

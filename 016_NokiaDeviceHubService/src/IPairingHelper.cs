using System;
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Service
{
    /// <summary>
    /// Disposable pairing worker; IsPairing reports that an attempt is ongoing.
    /// </summary>
    public interface IPairingHelper : IDisposable
    {
        /// <summary>
        /// True if pairing is already ongoing.
        /// </summary>
        bool IsPairing { get; }

        /// <summary>
        /// Cancels the ongoing pairing
        /// </summary>
        void CancelPairing();

        /// <summary>
        /// Accept a pair
        /// </summary>
        bool AcceptPairing(int accept, string pinCode);

        /// <summary>
        /// Pairs the given device
        /// </summary>
        bool PairDevice(IDevice device);

        /// <summary>
        /// Sets the callback
        /// </summary>
        void SetCallback(IDevicePairedCallback devicePairedCallback);
    }
}

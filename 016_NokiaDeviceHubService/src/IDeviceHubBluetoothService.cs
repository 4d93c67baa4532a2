/*
 * Describes the Bluetooth side of the device hub as a disposable service component. Flags expose
 * radio, registration, discovery and incoming-pairing state. Events push radio, device, profile,
 * advertising, signal-strength and BLE changes, plus pairing prompts, to subscribers. Methods
 * drive discovery, server registration and unload preparation.
 */
using System;
using Nokia_DeviceHub_AppRpcServer;

namespace Nokia.DeviceHub.Service
{
    /// <summary>
    /// Standard sender-and-arguments shape, carrying PairingFinishedEventArgs to subscribers.
    /// </summary>
    public delegate void PairingFinishedEvent(object sender, PairingFinishedEventArgs e);

    public interface IDeviceHubBluetoothService : IDeviceHubServiceComponent, IDisposable
    {
        bool IsRunning { get; }

        bool IsBluetoothChanging { get; }

        bool IsBluetoothEnabled { get; }

        bool IsRegistered { get; }

        event PairingFinishedEvent PairingFinishedEvent;

        event PairingPinCodeMatchRequiredEvent PairingPinCodeMatchRequiredEvent;

        /// <summary>
        /// Shares its delegate type with the outgoing match event, so one handler can serve both.
        /// </summary>
        event PairingPinCodeMatchRequiredEvent IncomingPairingPinCodeMatchRequiredEvent;

        event PairingPinCodeRequiredEvent PairingPinCodeRequiredEvent;

        event PairingPinCodeRequiredEvent IncomingPairingPinCodeRequiredEvent;

        event BluetoothRadioStateChangedEvent BluetoothRadioStateChangedEvent;

        event DeviceStateChangedEvent DeviceStateChangedEvent;

        event ProfileConnectionChangedEvent ProfileConnectionChangedEvent;

        event AdvertisingDataChangedEvent AdvertisingDataChangedEvent;

        event SignalStrengthChangedEvent SignalStrengthChangedEvent;

        event BLEOperationEvent BLEOperationEvent;

        bool IsDiscovering { get; }

        bool IsDiscoverable { get; }

        bool IsIncomingPairingEnabled { get; }

        void StartDiscovery();

        void StopDiscovery();

        void SetInitialRadioState(bool enabled);

        void RegisterServer();

        void UnregisterServer();

        int PrepareForUnload();
    }
}

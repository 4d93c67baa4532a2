/*
 * Immutable payload classes for the service layer's events. Each constructor stores its arguments
 * in properties that are public to read and private to set, so every handler sees exactly what the
 * raiser passed. All of them derive from DeviceHubServiceEventArgs, which is plain EventArgs, and
 * several carry enum values from the RPC server namespace. PairingHelper reads the pairing, radio
 * and device state arguments, and it builds PairingFinishedEventArgs itself when it decides a
 * pairing has ended.
 */
using System;
using Nokia_DeviceHub_AppRpcServer;

namespace Nokia.DeviceHub.Service
{
    /// <summary>
    /// Base class for Device Hub Service layer event arguments
    /// </summary>
    public class DeviceHubServiceEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Pairing PIN code event argumnets for pin code request
    /// </summary>
    public class PairingPinCodeRequiredEventArgs : DeviceHubServiceEventArgs 
    {
        /// <summary>
        /// Address is stored as given, with no format or null check.
        /// </summary>
        public PairingPinCodeRequiredEventArgs(string address)
        {
            this.Address = address;
        }

        public string Address { get; private set; }
    }

    /// <summary>
    /// Pairing PIN code event arguments for pin code match request
    /// </summary>
    public class PairingPinCodeMatchRequiredEventArgs : PairingPinCodeRequiredEventArgs
    {
        /// <summary>
        /// Deriving from the PIN request arguments means code that accepts
        /// PairingPinCodeRequiredEventArgs also accepts these, with Address set through the base
        /// constructor. PairingHelper passes the extra PinCode on to the callback's
        /// PinMatchRequested.
        /// </summary>
        public PairingPinCodeMatchRequiredEventArgs(string address, string pincode)
            : base(address)
        {
            this.PinCode = pincode;
        }

        public string PinCode { get; private set; }
    }

    /// <summary>
    /// Pairing finished event arguments
    /// </summary>
    public class PairingFinishedEventArgs : DeviceHubServiceEventArgs
    {
        /// <summary>
        /// Besides the service, PairingHelper creates these itself in two cases. It uses an empty
        /// address and FAILURE when the radio changes during a pairing, and SUCCESS when an
        /// incoming pairing's device reaches PAIRED or CONNECTED.
        /// </summary>
        public PairingFinishedEventArgs(string address, PAIRING_RESULT result)
        {
            this.Address = address;
            this.Result = result;
        }

        public string Address { get; private set; }
        public PAIRING_RESULT Result { get; private set; }
    }

    /// <summary>
    /// Profile connection changed event arguments
    /// </summary>
    public class ProfileConnectionChangedEventArgs : DeviceHubServiceEventArgs
    {
        /// <summary>
        /// Address, Guid and State arrive together for one device and are kept as given, with no
        /// checks.
        /// </summary>
        public ProfileConnectionChangedEventArgs(string address, Guid guid, PROFILE_STATE state)
        {
            this.Address = address;
            this.Guid = guid;
            this.State = state;
        }

        public string Address { get; private set; }

        public Guid Guid { get; private set; }

        public PROFILE_STATE State { get; private set; }
    }

    /// <summary>
    /// Bluetooth radio state changed event arguments
    /// </summary>
    public class BluetoothRadioStateChangedEventArgs : DeviceHubServiceEventArgs
    {
        /// <summary>
        /// PairingHelper treats any State other than POWERING_ON as the end of an outgoing pairing
        /// in progress.
        /// </summary>
        public BluetoothRadioStateChangedEventArgs(RADIO_STATE state)
        {
            this.State = state;
        }

        public RADIO_STATE State { get; private set; }
    }

    /// <summary>
    /// Device registry changed event arguments
    /// </summary>
    public class DeviceRegistryChangedEventArgs : DeviceHubServiceEventArgs
    {
        /// <summary>
        /// Carries no data, so receivers learn only that a change happened.
        /// </summary>
        public DeviceRegistryChangedEventArgs()
        {
        }
    }

    /// <summary>
    /// Device state changed event arguments
    /// </summary>
    public class DeviceStateChangedEventArgs : DeviceHubServiceEventArgs
    {
        /// <summary>
        /// PairingHelper uses the PAIRING, PAIRED and CONNECTED states of this event to track
        /// devices. It copies Address, FriendlyName and ClassOfDevice into a ServiceDevice.
        /// </summary>
        public DeviceStateChangedEventArgs(string address, string name, int cod, DEVICE_STATE state)
        {
            this.Address = address;
            this.FriendlyName = name;
            this.ClassOfDevice = cod;
            this.State = state;
        }

        public string Address { get; private set; }

        public string FriendlyName { get; private set; }

        public int ClassOfDevice { get; private set; }

        public DEVICE_STATE State { get; private set; }
    }

    /// <summary>
    /// Signal strength change event
    /// </summary>
    public class SignalStrengthChangedEventArgs : DeviceHubServiceEventArgs
    {
        /// <summary>
        /// SignalStrength is an int kept as given; no range is applied here.
        /// </summary>
        public SignalStrengthChangedEventArgs(string address, int signalStrength)
        {
            this.Address = address;
            this.SignalStrength = signalStrength;
        }

        public string Address { get; private set; }

        public int SignalStrength { get; private set; }
    }


    /// <summary>
    /// Advertising data changed event arguments
    /// </summary>
    public class AdvertisingDataChangedEventArgs : DeviceHubServiceEventArgs
    {
        /// <summary>
        /// DataLength is stored separately and is not checked against Data.Length. Data keeps the
        /// caller's array reference, so later writes to that array show through the property.
        /// </summary>
        public AdvertisingDataChangedEventArgs(string address, uint dataLength, byte[] data)
        {
            this.Address = address;
            this.DataLength = dataLength;
            this.Data = data;
        }

        public string Address { get; private set; }

        public uint DataLength { get; private set; }

        public byte[] Data { get; private set; }
    }

    /// <summary>
    /// BLE operation event arguments
    /// </summary>
    public class BLEOperationEventArgs : DeviceHubServiceEventArgs
    {
        /// <summary>
        /// Mode, Characteristic and Value are plain ints stored unchanged; their meaning is left to
        /// the raiser and the handler.
        /// </summary>
        public BLEOperationEventArgs(string address, int mode, int characteristic, int value)
        {
            this.Address = address;
            this.Mode = mode;
            this.Characteristic = characteristic;
            this.Value = value;
        }

        public string Address { get; private set; }

        public int Mode { get; private set; }

        public int Characteristic { get; private set; }
    
        public int Value { get; private set; }

    }
}

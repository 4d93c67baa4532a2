using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Types;
using Nokia.Utilities.Phone.Device;
using PlatformDevice = Nokia.Music.Features.Platform.IDevice;

namespace Nokia.Media.MusicClient.Models.CommonFeatures.PhoneAccounts
{
    /// <summary>
    /// The phone as the feature layer's account sees it: its identifiers (IMEI, SIM codes) from the device
    /// identifiers model, its connection from the phone's network information.
    /// </summary>
    public sealed class PhoneDeviceDetails : IDeviceDetails
    {
        private readonly PlatformDevice _device;
        private readonly IDeviceIdentifiers _identifiers;
        private readonly Nokia.Music.Features.NetworkInformation.IDeviceNetworkInformation _network;

        public PhoneDeviceDetails(PlatformDevice device, IDeviceIdentifiers identifiers, Nokia.Music.Features.NetworkInformation.IDeviceNetworkInformation network)
        {
            _device = device;
            _identifiers = identifiers;
            _network = network;
            _network.IsNetworkAvailableChanged += available =>
            {
                var handler = this.NetworkConnectionStatusChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            };
        }

        public event EventHandler NetworkConnectionStatusChanged;

        public bool IsInitialised { get; private set; }

        public bool HasImei
        {
            get { return !string.IsNullOrEmpty(this.Imei); }
        }

        public string DeviceIdentifier
        {
            get { return _device != null ? _device.DeviceId : null; }
        }

        public string Mnc
        {
            get { return _identifiers != null ? _identifiers.Mnc : null; }
        }

        public string Mcc
        {
            get { return _identifiers != null ? _identifiers.Mcc : null; }
        }

        public string Imei
        {
            get { return _identifiers != null ? _identifiers.Imei : null; }
        }

        /// <summary>SHA-1 of the IMSI (hex), so the SIM is recognised without sending it; null without a SIM.</summary>
        public string ImsiHash
        {
            get
            {
                string imsi = _identifiers != null ? _identifiers.Imsi : null;
                if (string.IsNullOrEmpty(imsi))
                {
                    return null;
                }

                using (var sha = SHA1.Create())
                {
                    return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(imsi))).Replace("-", string.Empty).ToLowerInvariant();
                }
            }
        }

        /// <summary>Roaming: the network's country code differs from the SIM's.</summary>
        public bool DeviceIsCurrentlyRoaming
        {
            get
            {
                return _identifiers != null && !string.IsNullOrEmpty(_identifiers.NetworkMcc) && !string.IsNullOrEmpty(_identifiers.Mcc)
                    && _identifiers.NetworkMcc != _identifiers.Mcc;
            }
        }

        public bool IsNokiaDevice
        {
            get { return _device != null && _device.IsNokiaDevice; }
        }

        /// <summary>The store offers the app only to phones that run it, so a phone it runs on is supported.</summary>
        public bool IsSupportedDevice
        {
            get { return true; }
        }

        public string ManufacturerName
        {
            get { return _device != null ? _device.Manufacturer : null; }
        }

        public string ModelName
        {
            get { return _device != null ? _device.Model : null; }
        }

        public string CompleteDeviceName
        {
            get { return _device != null ? _device.FriendlyDeviceName : null; }
        }

        public string OSVersion
        {
            get { return System.Environment.OSVersion.Version.ToString(); }
        }

        public Dictionary<string, string> LoggingInfo
        {
            get
            {
                return new Dictionary<string, string>
                {
                    { "Manufacturer", this.ManufacturerName ?? string.Empty },
                    { "Model", this.ModelName ?? string.Empty },
                    { "OSVersion", this.OSVersion },
                    { "Mcc", this.Mcc ?? string.Empty },
                    { "Mnc", this.Mnc ?? string.Empty }
                };
            }
        }

        public string CellularMobileOperator
        {
            get { return _network.CellularMobileOperator; }
        }

        public bool IsCellularDataEnabled
        {
            get { return _network.IsCellularDataEnabled; }
        }

        public bool IsCellularDataRoamingEnabled
        {
            get { return _network.IsCellularDataRoamingEnabled; }
        }

        public bool IsWiFiEnabled
        {
            get { return _network.IsWiFiEnabled; }
        }

        public bool IsNetworkAvailable
        {
            get { return _network.IsNetworkAvailable; }
        }

        public ConnectionType NetworkConnectionType
        {
            get { return _network.NetworkConnectionType; }
        }

        /// <summary>The phone gives apps no advertising id; the device id stands for it.</summary>
        public Task<string> GetAdvertisingId()
        {
            return Task.FromResult(this.DeviceIdentifier);
        }

        public Task<bool> InitialiseAsync()
        {
            if (_identifiers != null)
            {
                _identifiers.Refresh();
            }

            this.IsInitialised = true;
            return Task.FromResult(true);
        }
    }
}

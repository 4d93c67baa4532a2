/*
 * Supplies device identifiers by reading each one from application settings under a
 * DeviceIdentifiers. prefix, so stored values override the phone's own. Firmware, hardware,
 * manufacturer and model fall back to DeviceStatus when the stored value is missing or blank. The
 * IMEI falls back to a random value kept for the life of the instance. The SIM and network codes
 * return an empty string when unset. Nothing is cached between reads except that random IMEI, so a
 * changed setting shows up on the next read.
 */
using Microsoft.Phone.Info;
using Nokia.Music.Features.Platform;
using Nokia.Utilities.Phone.Device;
using System;
using System.IO.IsolatedStorage;
using System.Text;

namespace Nokia.Media.MusicClient.Models.Device
{
    public class BddDeviceIdentifiers : IDeviceIdentifiers, IDevice
    {
        #region Constants

        /// <summary>
        /// Joined with an identifier name to form the settings key, so "Imei" becomes
        /// "DeviceIdentifiers.Imei".
        /// </summary>
        private const string KeyPrefix = "DeviceIdentifiers.";

        #endregion Constants

        #region Fields

        /// <summary>
        /// Holds the generated IMEI so repeated reads on this instance agree. It is never written
        /// to settings.
        /// </summary>
        private string _imei;
        private string firmWareVersion;
        private string hardwareVersion;
        private string manufacturer;
        private string model;

        #endregion Fields

        #region IDeviceIdentifiers Implementation

        public string FirmwareVersion
        {
            get
            {
                // The stored value is read again on every get, and a blank or whitespace-only
                // entry counts as missing.
                firmWareVersion = ReadDeviceIdentifier("FirmwareVersion");
                if (string.IsNullOrWhiteSpace(firmWareVersion))
                {
                    firmWareVersion = DeviceStatus.DeviceFirmwareVersion;
                }

                return firmWareVersion;
            }
        }

        public string HardwareVersion
        {
            get
            {
                hardwareVersion = ReadDeviceIdentifier("HardwareVersion");
                if (string.IsNullOrWhiteSpace(hardwareVersion))
                {
                    hardwareVersion = DeviceStatus.DeviceHardwareVersion;
                }

                return hardwareVersion;
            }
        }

        public string DeviceId
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsNokiaDevice
        {
            get { throw new NotImplementedException(); }
        }

        public string Imei
        {
            get
            {
                // A stored IMEI wins. Otherwise the random one is built once, on first need, and
                // reused.
                var imei = ReadDeviceIdentifier("Imei");
                if (string.IsNullOrWhiteSpace(imei))
                {
                    if (string.IsNullOrWhiteSpace(_imei))
                    {
                        var imeiBuilder = new StringBuilder();
                        var random = new Random();
                        for (int i = 0; i < 16; i++)
                        {
                            // Appends one random.Next(9) digit per pass, giving a 16-character
                            // string.
                            imeiBuilder.Append(random.Next(9));
                        }

                        _imei = imeiBuilder.ToString();
                    }

                    imei = _imei;
                }

                return imei;
            }
        }

        public string Imsi
        {
            get
            {
                // There is no device fallback, so an unset key gives an empty string.
                return ReadDeviceIdentifier("Imsi");
            }
        }

        public string Manufacturer
        {
            get
            {
                manufacturer = ReadDeviceIdentifier("Manufacturer");
                if (string.IsNullOrWhiteSpace(manufacturer))
                {
                    manufacturer = DeviceStatus.DeviceManufacturer;
                }

                return manufacturer;
            }
        }

        public string Mcc
        {
            get
            {
                return ReadDeviceIdentifier("Mcc");
            }
        }

        public string Mnc
        {
            get
            {
                return ReadDeviceIdentifier("Mnc");
            }
        }

        public string Model
        {
            get
            {
                model = ReadDeviceIdentifier("Model");
                if (string.IsNullOrWhiteSpace(model))
                {
                    model = DeviceStatus.DeviceName;
                }

                return model;
            }
        }

        public string FriendlyDeviceName
        {
            get { throw new NotImplementedException(); }
        }

        public string Msin
        {
            get
            {
                return ReadDeviceIdentifier("Msin");
            }
        }

        public string NetworkMcc
        {
            get
            {
                return ReadDeviceIdentifier("NetworkMcc");
            }
        }

        public string NetworkMnc
        {
            get
            {
                return ReadDeviceIdentifier("NetworkMnc");
            }
        }

        private static string ReadDeviceIdentifier(string identifier)
        {
            var appSettingsStore = IsolatedStorageSettings.ApplicationSettings;
            var key = KeyPrefix + identifier;
            if (appSettingsStore.Contains(key))
            {
                // A stored value that is not a string yields null, which the getters with a
                // fallback treat as missing.
                return appSettingsStore[key] as string;
            }

            return string.Empty;
        }

        /// <summary>
        /// Does nothing, with or without force, since every getter reads settings afresh.
        /// </summary>
        public void Refresh(bool force = false)
        {
        }

        #endregion IDeviceIdentifiers Implementation
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    /// <summary>
    /// Provides the interface to inspect BLE devices with "NokiaConfig" custom service.
    /// </summary>
    internal class NokiaConfigServiceInspector : IDeviceTypeInspector
    {
        #region Private declarations

        /// <summary>
        /// Contains detail information about the accessory.
        /// </summary>
        private class AccessoryTypeContainer
        {
            /// <summary>
            /// Enumeration which identifies available accessory types
            /// </summary>
            public AccessoryType Type { get; set; }
            /// <summary>
            /// Type identifier.
            /// </summary>
            public Byte[] TypeId { get; set; }
            /// <summary>
            /// List of available device properties.
            /// </summary>
            public List<DeviceProperty> Properties { get; set; }
        }

        /// <summary>
        /// Supported BLE flavors.
        /// </summary>
        private enum AccessoryType
        {
            /// <summary>
            /// Unknown BLE accessory.
            /// </summary>
            Unknown,
            /// <summary>
            /// Precious BLE accessory.
            /// </summary>
            Precious,
            /// <summary>
            /// Precious Mini BLE accessory.
            /// </summary>
            PreciousMini
        }

        #endregion

        #region Fields
        /// <summary>
        /// Precious accessory type identifier.
        /// </summary>
        internal readonly Byte[] PRECIOUS_ID = { 0x01, 0x00, 0x00, 0xEE, 0x02, 0x00, 0x00, 0x80, 0x00, 0x10, 0x00, 0x00, 0xA0, 0x88, 0x00, 0x90 };

        /// <summary>
        /// Precious Mini accessory type identifier.
        /// </summary>
        internal readonly Byte[] PRECIOUS_MINI_ID = { 0x01, 0x00, 0x00, 0xEE, 0x02, 0x00, 0x00, 0x80, 0x00, 0x10, 0x00, 0x00, 0xB0, 0x88, 0x00, 0x90 };

        /// <summary>
        /// List of available accessories.
        /// </summary>
        private List<AccessoryTypeContainer> availableAccessories;
        /// <summary>
        /// BLE device object
        /// </summary>
        private IBLEDevice device;

        #endregion

        #region Constructors

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="supportPrecious">Indicates if accessory support Precious device type.</param>
        /// <param name="supportPreciousMini">Indicates if accessory support Precious Mini device type.</param>
        public NokiaConfigServiceInspector(Boolean supportPrecious, Boolean supportPreciousMini)
        {
            // The order of these adds sets match priority, because the first matching id wins.
            // With both flags false the list stays empty and every device comes out Unknown.
            availableAccessories = new List<AccessoryTypeContainer>();
            if (supportPrecious)
            {
                availableAccessories.Add(new AccessoryTypeContainer
                {
                    Type = AccessoryType.Precious,
                    TypeId = PRECIOUS_ID,
                    Properties = new List<DeviceProperty>
                    {
                        new DeviceProperty(ExtendedDeviceProperties.NoPinKey, ExtendedDeviceProperties.NoPinKeyValue)
                    }
                });
            }
            if (supportPreciousMini)
            {
                availableAccessories.Add(new AccessoryTypeContainer
                {
                    Type = AccessoryType.PreciousMini,
                    TypeId = PRECIOUS_MINI_ID,
                    Properties = new List<DeviceProperty>
                    {
                        new DeviceProperty(ExtendedDeviceProperties.NoPinKey, ExtendedDeviceProperties.NoPinKeyValue)
                    }
                });
            }
        }

        #endregion


        #region IDeviceTypeInspector implementtion

        /// <summary>
        /// Inspects the device type.
        /// </summary>
        /// <param name="device">A Bluetooth LE device.</param>
        /// <returns>Returns the detection result object instance.</returns>
        public async Task<DeviceTypeDetectionResult> InspectType(IBLEDevice device)
        {
            Logger.Info("Inspecting nokia config service");

            // GetAccessoryType reads the device from this field, so it must be assigned before
            // that call.
            this.device = device;
            AccessoryType type = await GetAccessoryType();

            if (AccessoryType.Unknown != type)
            {
                var result = new DeviceTypeDetectionResult { Type = type.ToString() };
                // GetAccessoryType only returns types taken from this list, so a match normally
                // exists here.
                var accessory = availableAccessories.Where(a => a.Type == type).FirstOrDefault();
                if (null != accessory)
                {
                    foreach (var prop in accessory.Properties)
                    {
                        // Adds the container's own DeviceProperty instances; they cannot change
                        // after construction, so sharing them between results carries no edits
                        // across.
                        result.Properties.Add(prop);
                    }
                }
                // Every detected result gets the BLE connection type, appended after the
                // accessory-specific properties.
                result.Properties.Add(new DeviceProperty(ExtendedDeviceProperties.ConnectionTypeKey, ExtendedDeviceProperties.ConnectionTypeValueBLE));
                return result;
            }
            else
            {
                Logger.Info("NCS:Couldn't identify product");
                // An unidentified device yields null rather than a result with Detected set to
                // false.
                return null;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Gets the Bluetooth LE accessory gesture identifier if exists.
        /// </summary>
        /// <returns>Returns the detected accessory type.</returns>
        private async Task<AccessoryType> GetAccessoryType()
        {
            // Any failure of the read, including exceptions thrown while comparing the bytes, ends
            // as Unknown.
            try
            {
                var data = await device.ReadBytesAsync(ExtendedGattServiceUuids.NokiaConfig, ExtendedGattCharacteristicUuids.GearAccessory);
                // A null read also falls through to Unknown.
                if (null != data)
                {
                    Logger.Info("Gear accessory characteristic read");
                    return GetAccessoryType(data);

                }               
            }
            catch
            {
                // nothing to do
            }
            return AccessoryType.Unknown;
        }

        /// <summary>
        /// Returns the accessory type by type identifier.
        /// </summary>
        /// <param name="data">Type identifier.</param>
        /// <returns>Returns the detected accessory type.</returns>
        private AccessoryType GetAccessoryType(Byte[] data)
        {
            foreach (AccessoryTypeContainer type in availableAccessories)
            {
                Boolean found = true;
                // Only the first data.Length bytes are compared. An empty array matches the first
                // listed accessory, and a read longer than the 16-byte id throws
                // IndexOutOfRangeException, which the caller catches. Example: the two ids differ
                // only in byte 12 (0xA0 against 0xB0), so any read of 12 bytes or fewer matches
                // whichever accessory was added first.
                for (int i = 0; i < data.Length; ++i)
                {
                    if (data[i] != type.TypeId[i])
                    {
                        found = false;
                        break;
                    }
                }
                if (found)
                {
                    // First match wins, so list order matters when ids share a prefix.
                    return type.Type;
                }
            }
            return AccessoryType.Unknown;
        }

        #endregion
    }
}

/*
 * Turns discovered Bluetooth peers into IDevice objects with a single capability that carries
 * string properties and service names. Classic devices go through BuildGenericDevice, which copies
 * the class-of-device fields and lets the injected type detector pick the device type. BLE devices
 * start from BuildGenericBLEDevice. BuildUpdatedBLEDeviceChars then walks the raw advertising
 * records through AddBLECharacteristicsToCapability. That pass collects a DeviceCharacteristics
 * flag set, a colour, a product match, a name and GATT service ids into the capability. Only
 * afterwards does it read the name and the flag set back to set the device name and type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text;
using Windows.Networking.Proximity;
using Nokia.DeviceHub.BackgroundBLEDevices;
using Nokia_DeviceHub_BluetoothRegistryManager;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.DeviceProperties;
using Nokia.DeviceHub.Models.Implementation;
using Nokia.DeviceHub.Service;
using Nokia_DeviceHub_BackgroundTasks;

namespace Nokia.DeviceHub.Discovery.Bluetooth.Implementation
{
    public class BluetoothDeviceBuilder : IBluetoothDeviceBuilder
    {
        /// <summary>
        /// Value of the AD length byte for the manufacturer record checked for a colour; it counts
        /// the type byte, so the record has 3 payload bytes.
        /// </summary>
        private const int PreciousManufacturerFieldLength = 4;
        /// <summary>
        /// AD length for the manufacturer record used to look up a product, giving 4 payload bytes;
        /// TryToIdentifyDeviceFromManufacturerData checks end - start against this minus one.
        /// </summary>
        private const int MyrskyManufacturerFieldLength = 5;

        /// <summary>
        /// Used only by BuildGenericDevice; the BLE paths derive their type from advertised
        /// characteristics instead.
        /// </summary>
        private IBluetoothDeviceTypeDetector typeDetector;

        // LE proximity sensor
        private readonly DeviceCharacteristics proximitySensor =
            DeviceCharacteristics.ImmediateAlert |
            DeviceCharacteristics.LinkLoss |
            DeviceCharacteristics.TxPower;

        // BLE HRM
        private readonly DeviceCharacteristics heartRateMonitor = DeviceCharacteristics.TypeEnvSensor;

        public BluetoothDeviceBuilder(IBluetoothDeviceTypeDetector inTypeDetector)
        {
            typeDetector = inTypeDetector;

            Tracer.Trace("BluetoothDeviceBuilder: Ctor");
        }

        /// <summary>
        ///     Build Device object from discovered device data
        /// </summary>
        /// <param name="device"> PairedBtDevice </param>
        /// <returns> IDevice build from discovered peer information </returns>
        public IDevice BuildGenericDevice(BluetoothDevice device)
        {
            Tracer.Trace("BuildGenericDevice: Called");

            var cap = new Capability
            {
                EndPointReference = device.MacAddress,
                Properties = new Dictionary<string, string>(),
                Services = new List<string>(),
                Status = device.Status
            };

            // The keys added here are fixed strings that other code reads back, so renaming one
            // breaks those lookups.
            cap.Properties.Add("connection-type", ConnectionType(device.Type));
            cap.Properties.Add("bt-device-mac-address", device.MacAddress);
            cap.Properties.Add("bt-device-display-name", device.DisplayName);
            cap.Properties.Add("bt-device-ClassOfDevice", device.ClassOfDeviceNumber.ToString());
            cap.Properties.Add("bt-device-major", device.ClassOfDevice.DeviceMajor.ToString());
            // The minor class is optional, so its key is absent rather than empty when the class
            // has none.
            if (!string.IsNullOrEmpty(device.ClassOfDevice.DeviceMinor))
            {
                cap.Properties.Add("bt-device-minor", device.ClassOfDevice.DeviceMinor);
            }

            // A wearable whose minor number is Helmet is stamped as Helmet on both the source
            // device and the capability; the next block then writes the same value again through
            // the indexer.
            if (device.ClassOfDevice.DeviceMajor == ClassOfDeviceType.ClassOfDeviceMajorType.Wearable &&
                device.ClassOfDevice.DeviceMinorNumber == (int)ClassOfDeviceType.ClassOfDeviceMinorWearableType.Helmet)
            {
                device.AccessoryDeviceType = "Helmet";
                cap.Properties.Add("DeviceType", "Helmet");
            }

            if (!string.IsNullOrWhiteSpace(device.AccessoryDeviceType))
            {
                Tracer.Trace("Add GEAR_ACCESSORY_TYPE");
                // The indexer is used instead of Add because the helmet branch may already have
                // added "DeviceType", and Add would throw on the duplicate key.
                cap.Properties["DeviceType"] = device.AccessoryDeviceType;
            }

            // Every service-class enum value whose bit is set in ServiceMajor becomes a service
            // name, in the enum's declared order.
            foreach (
                ClassOfDeviceType.ClassOfServiceMajorType serviceClass in
                    Enum.GetValues(typeof(ClassOfDeviceType.ClassOfServiceMajorType))
                )
            {
                if (device.ClassOfDevice.ServiceMajor.HasFlag(serviceClass))
                {
                    cap.Services.Add(serviceClass.ToString());
                }
            }

            var dev = new Device
            {
                FriendlyName = device.DisplayName,

                Nickname = device.DisplayName,

                Type = typeDetector.DetectDeviceType(device),
                Status = device.Status,
                Capabilities = new List<ICapability> { cap }
            };

            // Lets the source device's backing object follow the newly built device; without a
            // backing object the device is returned as is.
            if (device.BackingObject != null)
            {
                device.BackingObject.KeepDeviceInformationUpToDate(dev);
            }

            return dev;
        }



        /// <summary>
        /// Builds the minimal BLE device; the caller may leave name empty, which keeps the
        /// display-name key absent so an advertised name can fill it later.
        /// </summary>
        public IDevice BuildGenericBLEDevice(string macAddress, AvailabilityStatusType availability, string name = "")
        {
            var cap = new Capability
            {
                EndPointReference = macAddress,
                Status = availability,
                Properties = new Dictionary<string, string> 
                { 
                    { "bt-device-mac-address", macAddress },
                    { "connection-type", "ble" } 
                },
            };
            // Blank names are not stored, so AddBLECharacteristicsToCapability can still add the
            // name taken from the advertisement.
            if (!string.IsNullOrWhiteSpace(name))
            {
                cap.Properties.Add("bt-device-display-name", name);
            }
            return new Device
            {
                FriendlyName = name,
                Nickname = name,
                Status = availability,
                Type = DeviceType.BLEGdevice,
                UpdateType = DeviceUpdateType.Discovery,
                Capabilities = new List<ICapability> { cap }
            };
        }

        public IDevice BuildUpdatedBLEDeviceChars(ServiceDevice device)
        {
            // The service-reported state is mapped to an availability before the base device is
            // built, because the capability status is set at construction.
            AvailabilityStatusType status = BluetoothDiscoverer.DeviceStateConverter(device.ServiceReportedState);

            IDevice dev = BuildGenericBLEDevice(device.BluetoothAddress, status, device.Name);
            // Overrides the Discovery update type set by BuildGenericBLEDevice, since this path
            // refreshes a device that already exists.
            dev.UpdateType = DeviceUpdateType.AvailabilityOfExisting;
            ICapability bleCapa = dev.Capabilities.FirstOrDefault();

            if (bleCapa != null)
            {
                AddBLECharacteristicsToCapability(device.Data, device.DataLength, bleCapa);

                // The display name is a name passed in, if it was not blank, or otherwise the
                // first advertised name; both device names are refreshed from it.
                if (bleCapa.Properties.ContainsKey("bt-device-display-name"))
                {
                    dev.FriendlyName = bleCapa.Properties["bt-device-display-name"];
                    dev.Nickname = dev.FriendlyName;
                }

                // The flag string written by AddBLECharacteristicsToCapability is parsed back
                // here; Enum.Parse accepts both comma-separated names and a number, so the round
                // trip holds. Without the key the type stays BLEGdevice.
                if (bleCapa.Properties.ContainsKey("ble-device-characteristics"))
                {
                    // populate device type from advertized services and chars
                    DeviceCharacteristics chars =
                        (DeviceCharacteristics)
                            Enum.Parse(
                                typeof(DeviceCharacteristics),
                                bleCapa.Properties["ble-device-characteristics"],
                                ignoreCase: true
                                );
                    dev.Type = GetDeviceTypeFromCharacteristics(chars);
                }
            }
            return dev;
        }

        private bool CompareGuid(StringBuilder guidString, Guid guid)
        {
            bool result = false;

            Guid parsedGuid;
            // If the parse fails, parsedGuid stays Guid.Empty, so the result is false unless the
            // guid passed in is itself empty.
            Guid.TryParse(guidString.ToString(), out parsedGuid);

            // CompareTo returning 0 means the two GUIDs are equal.
            if (guid.CompareTo(parsedGuid) == 0)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// The checks run in order and the first match wins. For example
        /// ImmediateAlert|LinkLoss|TxPower|TypeEnvSensor gives Key, not HeartRateMonitor.
        /// ImmediateAlert|LinkLoss alone fails the proximity test because all three bits are
        /// required.
        /// </summary>
        private DeviceType GetDeviceTypeFromCharacteristics(DeviceCharacteristics chars)
        {
            if ((chars & proximitySensor) == proximitySensor)
            {
                Tracer.Trace("GetDeviceTypeFromCharacteristics char -> proximitySensor");
                return DeviceType.Key;
            }

            if ((chars & heartRateMonitor) == heartRateMonitor)
            {
                Tracer.Trace("GetDeviceTypeFromCharacteristics char -> heartRateMonitor");
                return DeviceType.HeartRateMonitor;
            }

            if ((chars & DeviceCharacteristics.HasFitBitGuid) == DeviceCharacteristics.HasFitBitGuid)
            {
                Tracer.Trace("GetDeviceTypeFromCharacteristics char -> HasFitBitGuid");
                return DeviceType.FitnessSensor;
            }

            if ((chars & DeviceCharacteristics.HasHipKeyGuid) == DeviceCharacteristics.HasHipKeyGuid)
            {
                Tracer.Trace("GetDeviceTypeFromCharacteristics char -> HasHipKeyGuid");
                return DeviceType.Key;
            }

            Tracer.Trace("GetDeviceTypeFromCharacteristics char -> Generic");
            return DeviceType.BLEGdevice;
        }

        /// <summary>
        /// Walks the advertising data as length/type/payload records, where the length byte counts
        /// the type byte plus the payload. The results are merged into the capability, and the
        /// flag, colour and product properties are added only after the whole buffer is read.
        /// </summary>
        private void AddBLECharacteristicsToCapability(byte[] data, uint datalen, ICapability bleCapa)
        {
            DeviceCharacteristics? chars = (DeviceCharacteristics?)0;
            uint precColor = 0;
            ProductInfo product = null;

            int i = 0;
            int serviceCount = 0;
            // Bounds the walk by the smaller of the reported length and the real array length, so
            // a datalen larger than the buffer cannot index past it.
            int limit = (int)Math.Min(datalen, (uint)data.Length);
            while (i < limit)
            {
                byte thisLen = data[i];

                // A zero length byte carries no record and is skipped as one byte of padding.
                if (thisLen == 0)
                {
                    i += 1;
                    continue;
                }

                // Stops when the declared record would run past the limit; flags found in earlier
                // records are still written below.
                if (thisLen > limit - i - 1)
                {
                    Tracer.Trace("AdvertisingDataChanged: invalid AD data length", TRACE_ZONE.INFORMATION);
                    break;
                }
                i += 1;
                byte type = data[i];

                switch (type)
                {
                    case BLEProperties.AD_FLAG:
                        {
                            Tracer.Trace("AdvertisingDataChanged: flag", TRACE_ZONE.INFORMATION);
                            // Requires at least one payload byte and compares the whole byte for
                            // equality, so a flags byte with other bits set does not count.
                            if (thisLen >= 2 && data[i + 1] == BLEProperties.LE_FLAG)
                            {
                                chars |= DeviceCharacteristics.HasLeGeneralDiscoverableFlag;
                            }
                        }
                        break;
                    case BLEProperties.AD_PARTIAL_NAME:
                    case BLEProperties.AD_COMPLETE_NAME:
                        {
                            Tracer.Trace("AdvertisingDataChanged: got name", TRACE_ZONE.INFORMATION);
                            chars |= DeviceCharacteristics.HasName;

                            // The name occupies the thisLen - 1 payload bytes, and nameEnd is
                            // exclusive; the first name found only fills in when no display name
                            // is present yet.
                            int nameStart = i + 1;
                            int nameEnd = nameStart + (thisLen - 1);
                            string name = GetDeviceName(data, nameStart, nameEnd);
                            if (!string.IsNullOrWhiteSpace(name) && !bleCapa.Properties.ContainsKey("bt-device-display-name"))
                            {
                                bleCapa.Properties.Add("bt-device-display-name", name);
                            }
                        }
                        break;
                    case BLEProperties.AD_MANUFACTURER_DATA:
                        {
                            Tracer.Trace("AdvertisingDataChanged: got manufacturer data", TRACE_ZONE.INFORMATION);
                            // With thisLen 4 the payload is three bytes p0..p2; p0 must equal
                            // MF_NOKIA and p2 must lie in the PRECIOUS range. p2 minus
                            // PRECIOUS_TYPE_MIN indexes the colour table, so p2 equal to the
                            // minimum picks entry 0.
                            if ((thisLen == PreciousManufacturerFieldLength) &&
                                (data[i + 1] == BLEProperties.MF_NOKIA) &&
                                (data[i + 3] >= BLEProperties.PRECIOUS_TYPE_MIN) &&
                                (data[i + 3] <= BLEProperties.PRECIOUS_TYPE_MAX))
                            {
                                precColor = BLEProperties.PRECIOUS_COLORS[data[i + 3] - BLEProperties.PRECIOUS_TYPE_MIN];
                            }

                            // The lookup always returns a ProductInfo because of its fallback, so
                            // product is non-null once this runs; a later manufacturer record
                            // replaces an earlier result.
                            if (Nokia_DeviceHub_BackgroundTasks.ProductCustomization.SupportedProducts.IsMyrskySupported)
                            {
                                product = TryToIdentifyDeviceFromManufacturerData(data, i + 1, i + thisLen);
                            }
                        }
                        break;
                    case BLEProperties.AD_PARTIAL_UUID_16:
                    case BLEProperties.AD_COMPLETE_UUID_16:
                        {
                            // Each 16-bit UUID is two little-endian bytes. thisLen 5 gives 2
                            // UUIDs, and bytes 0x0F,0x18 give 0x180F, listed as
                            // "ble-gatt-svc:0x180F". An odd trailing byte is ignored.
                            serviceCount = (thisLen - 1)/2;

                            for (int j = 0; j < serviceCount; j++)
                            {
                                byte lsb = data[i + 1 + (j*2)];
                                byte msb = data[i + 1 + (j*2) + 1];
                                ushort serviceUuid = (ushort)(msb << 8 | lsb);

                                if (serviceUuid == BLEProperties.SVC_IMMEDIATE_ALERT)
                                {
                                    chars |= DeviceCharacteristics.ImmediateAlert;
                                }
                                else if (serviceUuid == BLEProperties.SVC_LINK_LOSS)
                                {
                                    chars |= DeviceCharacteristics.LinkLoss;
                                }
                                else if (serviceUuid == BLEProperties.SVC_TX_POWER)
                                {
                                    chars |= DeviceCharacteristics.TxPower;
                                }
                                else if (serviceUuid == BLEProperties.SVC_HEART_RATE)
                                {
                                    chars |= DeviceCharacteristics.TypeEnvSensor;
                                }

                                string uuid = FormatUuid(serviceUuid);
                                if (!bleCapa.Services.Contains("ble-gatt-svc:" + uuid))
                                {
                                    bleCapa.Services.Add("ble-gatt-svc:" + uuid);
                                }
                            }
                        }
                        break;
                    case BLEProperties.AD_PARTIAL_UUID_128:
                    case BLEProperties.AD_COMPLETE_UUID_128:
                        {
                            // A 128-bit record of thisLen 17 yields eight 2-byte chunks. Each
                            // chunk is formatted with its high byte first and inserted at the
                            // front, so the 32 hex digits come out in reversed byte order, a form
                            // Guid.TryParse accepts.
                            serviceCount = (thisLen - 1)/2;

                            StringBuilder guidTemp = new StringBuilder();

                            for (int j = 0; j < serviceCount; j++)
                            {
                                byte lsb = data[i + 1 + (j*2)];
                                byte msb = data[i + 1 + (j*2) + 1];
                                ushort serviceUuid = (ushort)(msb << 8 | lsb);

                                guidTemp.Insert(0, FormatGuid(serviceUuid));

                                var uuid = FormatUuid(serviceUuid);
                                // Each chunk is also recorded as a service entry, and the Contains
                                // check keeps repeated chunks from being listed twice.
                                if (!bleCapa.Services.Contains("ble-gatt-svc:" + uuid))
                                {
                                    bleCapa.Services.Add("ble-gatt-svc:" + uuid);
                                }
                            }

                            if (CompareGuid(guidTemp, BLEProperties.FitBitGuid))
                            {
                                chars |= DeviceCharacteristics.HasFitBitGuid;
                            }

                            if (CompareGuid(guidTemp, BLEProperties.HipKeyGuid))
                            {
                                chars |= DeviceCharacteristics.HasHipKeyGuid;
                            }
                        }
                        break;
                }

                // Moves past the type byte and payload to the next length byte, since i already
                // points at the type byte.
                i += thisLen;
            }

            // The characteristics key is only written when at least one flag was found, so its
            // absence leaves the device type generic.
            if (chars != (DeviceCharacteristics?)0 || chars == null)
            {
                bleCapa.Properties.Add("ble-device-characteristics", chars.ToString());
            }
            if (precColor != 0)
            {
                bleCapa.Properties.Add("ble-device-color", Convert.ToString(precColor));
            }

            // Product properties are copied only when the product names a device type; Add throws
            // if one of its keys already exists on the capability.
            if (product != null && !string.IsNullOrWhiteSpace(product.DeviceType))
            {
                bleCapa.Properties.Add(ExtendedDeviceProperties.DeviceTypeKey, product.DeviceType);
                foreach (var prop in product.Properties)
                {
                    bleCapa.Properties.Add(prop.Key, prop.Value);
                }
            }
        }

        /// <summary>
        /// end is exclusive, so the payload is data[start]..data[end-1]. With a 4-byte payload
        /// p0..p3 where p0 equals MF_NOKIA, p2=0x34 and p3=0x12 give prodId 0x1234.
        /// </summary>
        private ProductInfo TryToIdentifyDeviceFromManufacturerData(byte[] data, int start, int end)
        {
            try
            {
                //       data[start]     data[end-2]                data[end-1]
                // ...| 0x01(proto id)  | prod id (Lower 8 bits)  | prod id (Upper 8 bits)
                if ((data[start] == BLEProperties.MF_NOKIA) &&
                    ((end - start) == MyrskyManufacturerFieldLength - 1))
                {
                    uint prodId = data[end - 2] | (uint)data[end - 1] << 8;
                    // Takes the first catalogue entry with a matching id; if nothing matches, or
                    // an index is out of range and the exception is traced, the first catalogue
                    // entry is returned instead.
                    var product = ProductInfo.Products.Where(p => p.ProductId == prodId).FirstOrDefault();
                    if (product != null)
                    {
                        return product;
                    }
                }
            }
            catch (Exception e)
            {
                Tracer.Trace(e.Message, TRACE_ZONE.ERROR);
            }

            return ProductInfo.Products[0];
        }

        /// <summary>
        /// Each byte becomes one char by direct cast, so multi-byte UTF-8 names come out as
        /// separate characters; reading stops at end (exclusive) or at the first zero byte.
        /// </summary>
        private string GetDeviceName(byte[] buffer, int start, int end)
        {
            string deviceName = String.Empty;
            StringBuilder stringBuilder = new StringBuilder();

            try
            {
                for (int j = start; j < end; j++)
                {
                    if (buffer[j] == 0)
                    {
                        break;
                    }
                    stringBuilder.Append((char)buffer[j]);
                }
                // If an exception occurs before this assignment, the empty catch leaves the result
                // as an empty string.
                deviceName = stringBuilder.ToString();
            }
            catch
            {
            }

            return deviceName;
        }

        private string FormatGuid(ushort guid)
        {
            // Yields four uppercase hex digits with no prefix, so chunks join into a GUID digit
            // string.
            return string.Format("{0:X4}", guid);
        }

        // GATT Service Identifier
        private string FormatUuid(ushort uuid)
        {
            // The 0x prefix marks the id inside "ble-gatt-svc:" service names, for example
            // "0x180F".
            return string.Format("0x{0:X4}", uuid);
        }

        private string ConnectionType(CapabilityType type)
        {
            //if its BT 4.0 means its of CapapilityType BLE
            if (type == CapabilityType.BLE)
            {
                // Only the BLE capability type maps to "ble"; every other type is reported as
                // "bluetooth".
                return "ble";
            }
            return "bluetooth";
        }
    }
}

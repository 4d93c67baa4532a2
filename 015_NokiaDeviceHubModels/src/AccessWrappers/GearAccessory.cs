/*
 * Wraps one IDevice and, whenever a different device is assigned, scans its capabilities once to
 * pick a Bluetooth or BLE capability, an NFC capability and a gear-type capability. Only the
 * Device setter writes the cached picks. The getters and helper methods read those picks rather
 * than rescanning. Both address methods read the MAC address from the Bluetooth pick, and
 * IsGearAccessory builds on GetGearAccessoryType.
 */
using System;
using Nokia.DeviceHub.Models.DeviceProperties;

namespace Nokia.DeviceHub.Models.AccessWrappers
{
    public class GearAccessory
    {
        public GearAccessory(IDevice inDevice)
        {
            // Goes through the Device setter, so the picks are computed at construction; passing
            // null leaves every pick null.
            Device = inDevice;
        }

        IDevice device;
        public IDevice Device
        {
            get
            {
                return device;
            }
            set
            {
                // IDevice is an interface, so != is a reference comparison: assigning the same
                // instance again skips the rescan, even if its capabilities changed since.
                if (device != value)
                {
                    // All picks are cleared here, so nothing from a previous device stays set.
                    bluetoothCapability = null;
                    gearCapability = null;
                    nfcCapability = null;
                    device = value;
                    if (value != null)
                    {
                        // When several capabilities pass the same test, each later one overwrites
                        // the earlier, so the last match in enumeration order wins; one capability
                        // can be both the gear pick and a connection pick.
                        foreach (var cap in device.Capabilities)
                        {
                            if (cap.Properties.ContainsKey(GearAccessoryProperties.GEAR_ACCESSORY_TYPE))
                            {
                                gearCapability = cap;
                            }

                            if (cap.Properties.ContainsKey(GenericProperties.CONNECTION_TYPE_KEY))
                            {
                                // Connection values are compared case-sensitively, so "Bluetooth"
                                // with a capital B matches none of these branches.
                                if (cap.Properties[GenericProperties.CONNECTION_TYPE_KEY] == GenericProperties.CONNECTION_TYPE_BLUETOOTH
                                    || cap.Properties[GenericProperties.CONNECTION_TYPE_KEY] == GenericProperties.CONNECTION_TYPE_BLE)
                                {
                                    bluetoothCapability = cap;
                                }
                                else if (cap.Properties[GenericProperties.CONNECTION_TYPE_KEY] == GenericProperties.CONNECTION_TYPE_NFC)
                                {
                                    nfcCapability = cap;
                                }
                            }
                        }
                    }
                }
            }
        }

        ICapability bluetoothCapability;
        public ICapability BluetoothCapability
        {
            get
            {
                return bluetoothCapability;
            }
        }

        ICapability nfcCapability;
        public ICapability NfcCapability
        {
            get
            {
                return nfcCapability;
            }
        }

        ICapability gearCapability;
        public ICapability GearCapability
        {
            get
            {
                return gearCapability;
            }
        }

        public string GetBluetoothAddress()
        {
            if (bluetoothCapability != null && bluetoothCapability.Properties.ContainsKey(BluetoothProperties.BLUETOOTH_DEVICE_MAC_ADDRESS_KEY))
            {
                var address = bluetoothCapability.Properties[BluetoothProperties.BLUETOOTH_DEVICE_MAC_ADDRESS_KEY];
                // Removes every parenthesis, so a stored "(AB)" comes back as "AB";
                // GetBluetoothAddressPeerFormat returns the same value unstripped.
                return address.Replace("(", string.Empty).Replace(")", string.Empty);
            }

            // No Bluetooth pick, or no address key on it, gives an empty string rather than null.
            return String.Empty;
        }

        public string GetBluetoothAddressPeerFormat()
        {
            if (bluetoothCapability != null && bluetoothCapability.Properties.ContainsKey(BluetoothProperties.BLUETOOTH_DEVICE_MAC_ADDRESS_KEY))
            {
                return bluetoothCapability.Properties[BluetoothProperties.BLUETOOTH_DEVICE_MAC_ADDRESS_KEY];
            }

            return String.Empty;
        }

        public string GetGearAccessoryType()
        {
            if (gearCapability != null)
            {
                // The setter only picks a capability that had this key at scan time; the value
                // "UnknownDevice" is mapped to empty so callers treat it like no type.
                if (gearCapability.Properties.ContainsKey(GearAccessoryProperties.GEAR_ACCESSORY_TYPE)
                    && gearCapability.Properties[GearAccessoryProperties.GEAR_ACCESSORY_TYPE] == GearAccessoryProperties.UNKNOWN_DEVICETYPE_NAME)
                {
                    return String.Empty;
                }

                return gearCapability.Properties[GearAccessoryProperties.GEAR_ACCESSORY_TYPE];
            }

            return String.Empty;
        }

        public bool IsGearAccessory()
        {
            // True for any non-empty type; an "UnknownDevice" value, an empty stored value or no
            // gear pick all give false.
            var type = GetGearAccessoryType();

            if (type != String.Empty)
            {
                return true;
            }

            return false;
        }
    }
}

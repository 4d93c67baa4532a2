/*
 * Reads Bluetooth device details from two registries and writes them onto a BluetoothDevice: the
 * accessory type and connection flag from the accessory properties, and the class of device from
 * the system registry. Addresses are converted into each registry's own format before lookup,
 * while both caches are keyed by the device's own MacAddress. Accessory properties and class of
 * device are cached per address for this object's lifetime; the availability status is read fresh
 * each time.
 */
using Nokia.DeviceHub.Models;
using Nokia_DeviceHub_BluetoothRegistryManager;
using System;
using System.Collections.Generic;

namespace Nokia.DeviceHub.Discovery.Bluetooth.Implementation
{
    public class BluetoothRegistryHelper : IBluetoothRegistry
    {
        const string GearAccessoryTypeKey = "DeviceType";
        const string GearAccessoryIsConnected = "IsConnected";

        private IBluetoothRegistryManager registryManager;
        private IBluetoothAddressConverter addressConverter;
        private IDictionary<string, ClassOfDeviceType> systemDeviceRegCache;
        /// <summary>
        /// Caches each address's whole accessory property set. Later calls to UpdateAccessoryType
        /// reuse it, even if the registry has changed since.
        /// </summary>
        private IDictionary<string, IDictionary<string, string>> accessoryDeviceProperties;
        public BluetoothRegistryHelper(IBluetoothRegistryManager inRegistryManager, IBluetoothAddressConverter inAddressConverter)
        {
            addressConverter = inAddressConverter;
            registryManager = inRegistryManager;
            systemDeviceRegCache = new Dictionary<string, ClassOfDeviceType>();
            accessoryDeviceProperties = new Dictionary<string, IDictionary<string, string>>();
        }

        public void UpdateAccessoryType(BluetoothDevice device)
        {
            if (accessoryDeviceProperties.ContainsKey(device.MacAddress)) 
            {
                // A cached address skips the registry entirely.
                device.AccessoryDeviceType = GetAccessoryType(accessoryDeviceProperties[device.MacAddress]);
                return; 
            }
            string deviceMac = addressConverter.ToAccessoryRegistryFormat(device.MacAddress);

            IDictionary<string, string> props = registryManager.GetAccessoriesDeviceProperties(deviceMac);
            device.AccessoryDeviceType = GetAccessoryType(props);
            // Add follows the ContainsKey check above, so the key is absent when these calls are
            // not interleaved across threads.
            accessoryDeviceProperties.Add(device.MacAddress, props);
        }

        /// <summary>
        /// Reads the registry on every call and does not use or fill the property cache.
        /// </summary>
        public void UpdateAvailabilityStatus(BluetoothDevice device)
        {
            string deviceMac = addressConverter.ToAccessoryRegistryFormat(device.MacAddress);

            IDictionary<string, string> accProps = registryManager.GetAccessoriesDeviceProperties(deviceMac);
            device.Status = GetAvailabilityStatus(accProps);
        }

        public void UpdateClassOfDevice(BluetoothDevice device)
        {
            if (systemDeviceRegCache.ContainsKey(device.MacAddress))
            {
                device.ClassOfDevice = systemDeviceRegCache[device.MacAddress];
                return;
            }
            int deviceMajor, deviceMinor, serviceMajor = 0;
            // The out arguments come back as deviceMajor, serviceMajor, deviceMinor, and the
            // constructor below takes them as deviceMajor, deviceMinor, serviceMajor.
            registryManager.GetDeviceInfoFromMsftRegistry(addressConverter.ToSystemRegistryFormat(device.MacAddress), out deviceMajor, out serviceMajor, out deviceMinor);
            device.ClassOfDevice = new ClassOfDeviceType(deviceMajor, deviceMinor, serviceMajor);
            systemDeviceRegCache.Add(device.MacAddress, device.ClassOfDevice);
        }

        private string GetAccessoryType(IDictionary<string, string> props)
        {
            string value = props.ContainsKey(GearAccessoryTypeKey) ? props[GearAccessoryTypeKey] : String.Empty;
            // A missing key and the value "UnknownDevice" both give an empty type.
            return (value == "UnknownDevice") ? String.Empty : value;
        }

        private AvailabilityStatusType GetAvailabilityStatus(IDictionary<string, string> props)
        {
            string value = props.ContainsKey(GearAccessoryIsConnected) ? props[GearAccessoryIsConnected] : "0";
            // A missing key counts as "0" and gives Available; any other value, not only "1",
            // gives Connected.
            return (value == "0") ? AvailabilityStatusType.Available : AvailabilityStatusType.Connected;
        }
    }
}

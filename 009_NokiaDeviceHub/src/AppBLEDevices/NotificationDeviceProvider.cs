/*
 * Hands out notification devices for application devices, keeping one per Bluetooth address.
 * GetNotificationDeviceFor reads the accessory type and address. For a Myrsky type it makes sure
 * the store holds a backing object, wraps its BluetoothLEDevice in an initialized
 * MyrskyNotificationDevice and caches it. Any other type, or any failure, gets a fresh
 * DummyNotificationDevice that is not cached. ReleaseNotificationDevice removes a cached device
 * from the cache and disposes it.
 */
using Nokia.DeviceHub.BackgroundBLEDevices;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.AccessWrappers;
using Nokia.DeviceHub.Utils;
using INotificationDevice = Nokia.DeviceHub.Models.INotificationDevice;
using Nokia_DeviceHub_BackgroundTasks;
using Nokia_DeviceHub_ServiceWinPRT;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth;

namespace Nokia.DeviceHub.AppBLEDevices
{
    /// <summary>
    /// Class representing device provider.
    /// </summary>
    public class NotificationDeviceProvider : INotificationDeviceProvider
    {
        private IBackingObjectStore backingObjectStore;

        /// <summary>
        /// Keyed by Bluetooth address. Only Myrsky devices that were built successfully go in here,
        /// so later requests for the same address get the same instance.
        /// </summary>
        private Dictionary<string, INotificationDevice> devices;

        /// <summary>
        /// Initializes new instance of <see cref="NotificationDeviceProvider"/> type.
        /// </summary>
        /// <param name="backingObjectStore">Backing object used to store device details.</param>
        public NotificationDeviceProvider(IBackingObjectStore backingObjectStore)
        {
            this.backingObjectStore = backingObjectStore;
            this.devices = new Dictionary<string, INotificationDevice>();
        }

        /// <summary>
        /// Releases device.
        /// </summary>
        /// <param name="device">Device to release.</param>
        public void ReleaseNotificationDevice(INotificationDevice device)
        {
            Tracer.Trace(string.Empty);

            if (device == null)
            {
                return;
            }

            // The break after Remove is required, because continuing to enumerate a dictionary
            // after changing it throws. A device that is not in the cache is neither removed nor
            // disposed.
            foreach (var item in this.devices)
            {
                if (item.Value == device)
                {
                    this.devices.Remove(item.Key);
                    device.Dispose();
                    device = null;
                    break;
                }
            }
        }

        /// <summary>
        /// Returns device for given gear accessory type.
        /// </summary>
        /// <param name="device">Application device.</param>
        /// <returns>Dummy or myrsky notification device.</returns>
        public async Task<INotificationDevice> GetNotificationDeviceFor(IDevice device)
        {
            var gearAccessory = new GearAccessory(device);
            var bluetoothAddress = gearAccessory.GetBluetoothAddress();
            var gearAccessoryType = gearAccessory.GetGearAccessoryType();
            var isMyrsky = false;

            // A blank type or address skips all lookups and yields a dummy with isMyrsky false.
            if (!string.IsNullOrWhiteSpace(gearAccessoryType) && !string.IsNullOrWhiteSpace(bluetoothAddress))
            {
                if (this.devices.ContainsKey(bluetoothAddress))
                {
                    return this.devices[bluetoothAddress];
                }

                // Other accessory types fall through to a dummy device and are never cached.
                if (gearAccessoryType == ExtendedDeviceProperties.MyrskyDeviceType)
                {
                    isMyrsky = true;

                    try
                    {
                        // The backing object is created only when it is absent. It is then fetched
                        // again, so both paths use the instance held by the store.
                        var existingBackingObject = await this.backingObjectStore.GetBackingObject(bluetoothAddress);
                        if (existingBackingObject == null)
                        {
                            await this.backingObjectStore.CreateBackingObjectFor(device);
                        }

                        var backingObject = await this.backingObjectStore.GetBackingObject(bluetoothAddress);
                        if (backingObject != null && backingObject.BObject != null)
                        {
                            // If the backing object is not a BluetoothLEDevice, no device is built
                            // and a dummy flagged as Myrsky is returned.
                            var bleDevice = backingObject.BObject as BluetoothLEDevice;
                            if (bleDevice != null)
                            {
                                var myrskyDevice = new MyrskyNotificationDevice(
                                    device,
                                    new ExtendedBLEDevice(new BLEDevice(bleDevice, bluetoothAddress)),
                                    new RegistryManager(),
                                    new PhonePower(),
                                    new NotificationNightMode(),
                                    new NightModeRangeUpdater(new TaskUtils(new RegistryManager(), new ApplicationSettings()), new SvcRpcWrapper()));
                                // Initialize runs before the device is cached. If it throws,
                                // nothing is added to the cache and the catch leads to a dummy.
                                myrskyDevice.Initialize();
                                this.devices.Add(bluetoothAddress, myrskyDevice);
                                return myrskyDevice;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are traced, not rethrown, so the caller gets a dummy device with
                        // isMyrsky true.
                        Tracer.Trace(ex.Message, TRACE_ZONE.ERROR);
                    }
                }
            }

            // isMyrsky tells the dummy whether the accessory was a Myrsky type whose real device
            // could not be built.
            return new DummyNotificationDevice(isMyrsky);
        }
    }
}

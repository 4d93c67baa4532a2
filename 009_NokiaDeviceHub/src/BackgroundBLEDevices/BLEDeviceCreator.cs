/*
 * Builds a BLEDevice for a textual Bluetooth address: the address is parsed to a number, the
 * platform lookup runs synchronously, and the result is wrapped with the original string; any
 * exception is logged and null is returned.
 */
using System;
using Windows.Devices.Bluetooth;
using Nokia.DeviceHub.BackgroundBLEDevices;

namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    internal class BLEDeviceCreator : IDeviceCreator
    {
        #region IDeviceCreator implementation

        public IBLEDevice GetDevice(string address)
        {
            try
            {
                var task = BluetoothLEDevice.FromBluetoothAddressAsync(address.ToUlongFromBtAddress()).AsTask();
                // Blocks the calling thread until the lookup finishes, which keeps GetDevice
                // synchronous.
                task.Wait();
                var le = task.Result;
                var newDevice = new BLEDevice(le, address);
                Logger.Info("BluetoothLEDevice.FromBluetoothAddressAsync " + address);
                return newDevice;
                
            }
            catch (Exception e)
            {
                if (e.HResult == -2147023728)
                {
                  Logger.Warning("Device not yet in the list" + address);
                }
                Logger.Warning("Couldn't create BLE Device " + e.Message + address);
            }
            return null;
        }

        #endregion

    }

}

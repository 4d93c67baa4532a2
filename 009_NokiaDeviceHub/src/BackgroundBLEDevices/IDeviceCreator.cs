/*
 * Declares a lookup that returns a BLE device for a given address.
 */
namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    internal interface IDeviceCreator
    {
        IBLEDevice GetDevice(string address);
    }
}

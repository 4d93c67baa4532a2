/*
 * Contract that reports whether Bluetooth is on, lets callers switch it through a write-only
 * property, and raises status events.
 */
namespace Nokia.DeviceHub.Utils
{
    public interface IBluetoothConnectionManager
    {
        event BluetoothStatusChanged BluetoothStatusChanged;
        bool IsBluetoothEnabled { get; }

        bool EnableBluetooth { set; }
    }
}

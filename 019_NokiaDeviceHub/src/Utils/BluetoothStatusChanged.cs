/*
 * Delegate type for events that report a change in Bluetooth status.
 */
namespace Nokia.DeviceHub.Utils
{
    public delegate void BluetoothStatusChanged(object sender, BluetoothStatusChangedEventArgs e);
}

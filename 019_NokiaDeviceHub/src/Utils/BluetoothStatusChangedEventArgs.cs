/*
 * Carries the new Bluetooth on/off state to handlers of a status-change event; the value is fixed
 * when the object is built.
 */
using System;

namespace Nokia.DeviceHub.Utils
{
    public class BluetoothStatusChangedEventArgs : EventArgs
    {
        public BluetoothStatusChangedEventArgs(bool isBluetoothEnabled)
        {
            this.IsBluetoothEnabled = isBluetoothEnabled;
        }

        public bool IsBluetoothEnabled
        {
            get;
            private set;
        }
    }
}

using System;

namespace Nokia.DeviceHub.Utils
{
    public class BluetoothConnectionManager : IBluetoothConnectionManager
    {
        /// <summary>
        /// Starts as true and is changed only by EnableBluetooth. Setting it does not raise
        /// BluetoothStatusChanged.
        /// </summary>
        private bool isBtEnabled = true;
        public event BluetoothStatusChanged BluetoothStatusChanged;

        /// <summary>
        /// Just a dummy method for BackgroundTask code path. Do not use this method.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dummyEventHandler(Object sender, EventArgs e)
        {
            if (BluetoothStatusChanged != null)
            {
                BluetoothStatusChanged(this, new BluetoothStatusChangedEventArgs(false));
            }
        }

        public bool IsBluetoothEnabled
        {
            get
            {
                return isBtEnabled;
            }
        }

        /// <summary>
        /// Write-only; read the value back through IsBluetoothEnabled.
        /// </summary>
        public bool EnableBluetooth
        {
            set
            {
                isBtEnabled = value;
            }
        }
    }
}

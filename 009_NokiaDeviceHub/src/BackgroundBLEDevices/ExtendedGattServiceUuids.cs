using System;

namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    /// <summary>
    /// Public GATT Service UUIDs.
    /// </summary>
    public sealed class ExtendedGattServiceUuids
    {
        #region Properties

        /// <summary>
        /// Immediate Alert service UUID.
        /// </summary>
        public static Guid ImmediateAlert
        {
            // Standard services use the Bluetooth base UUID with their 16-bit assigned number in
            // the first field, here 0x1802.
            get { return new Guid("00001802-0000-1000-8000-00805f9b34fb"); }
        }

        /// <summary>
        /// Link Loss service UUID.
        /// </summary>
        public static Guid LinkLoss
        {
            get { return new Guid("00001803-0000-1000-8000-00805f9b34fb"); }
        }

        /// <summary>
        /// Tx Power service UUID.
        /// </summary>
        public static Guid TxPower
        {
            get { return new Guid("00001804-0000-1000-8000-00805f9b34fb"); }
        }

        /// <summary>
        /// Device Information service UUID.
        /// </summary>
        public static Guid DeviceInformation
        {
            get { return new Guid("0000180A-0000-1000-8000-00805f9b34fb"); }
        }

        /// <summary>
        /// NOKIA Config service UUID.
        /// </summary>
        public static Guid NokiaConfig
        {
            // Same custom base and prefix as the 9000880x characteristics, which are read under
            // this service.
            get { return new Guid("90008800-0000-1000-8000-0002ee000001"); }
        }

        /// <summary>
        /// NOKIA Myrsky service UUID.
        /// </summary>
        public static Guid MyrskyService
        {
            // Parent of the 990033xx Myrsky characteristics.
            get { return new Guid("99003301-0000-1000-8000-0002ee000001"); }
        }

        /// <summary>
        /// Heart Rate Monitor service UUID.
        /// </summary>
        public static Guid HeartRateMonitor
        {
            get { return new Guid("0000180D-0000-1000-8000-00805f9b34fb"); }
        }

        #endregion
    }
}

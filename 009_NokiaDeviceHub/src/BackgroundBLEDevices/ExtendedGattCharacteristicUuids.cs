using System;

namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    /// <summary>
    /// Public GATT Characteristic UUIDs.
    /// </summary>
    public sealed class ExtendedGattCharacteristicUuids
    {
        #region Properties

        /// <summary>
        /// Alert Level characteristic UUID.
        /// </summary>
        public static Guid AlertLevel
        {
            // Standard characteristics use the Bluetooth base UUID
            // 0000xxxx-0000-1000-8000-00805f9b34fb with the 16-bit assigned number in xxxx, here
            // 0x2A06. Each access builds a new Guid, and Guids compare by value.
            get { return new Guid("00002a06-0000-1000-8000-00805f9b34fb"); }
        }

        /// <summary>
        /// TxPowerLevel characteristic UUID.
        /// </summary>
        public static Guid TxPowerLevel
        {
            get { return new Guid("00002a07-0000-1000-8000-00805f9b34fb"); }
        }


        /// <summary>
        /// Manufacturer name characteristic UUID.
        /// </summary>
        public static Guid Manufacturer
        {
            // Upper-case hex parses to the same Guid as lower case, so the mixed casing in this
            // class has no effect.
            get { return new Guid("00002A29-0000-1000-8000-00805f9b34fb"); }
        }

        /// <summary>
        /// ModelNumber characteristic UUID.
        /// </summary>
        public static Guid ModelNumber
        {
            get { return new Guid("00002A24-0000-1000-8000-00805f9b34fb"); }
        }

        /// <summary>
        /// SerialNumber characteristic UUID.
        /// </summary>
        public static Guid SerialNumber
        {
            get { return new Guid("00002A25-0000-1000-8000-00805f9b34fb"); }
        }
        /// <summary>
        /// AccessoryColor characteristic UUID.
        /// </summary>
        public static Guid AccessoryColor
        {
            // The custom 9000880x characteristics share the base of the NokiaConfig service
            // (90008800) and differ only in the first field.
            get { return new Guid("90008801-0000-1000-8000-0002ee000001"); }
        }
        /// <summary>
        /// PreciousApplication characteristic UUID.
        /// </summary>
        public static Guid PreciousApplication
        {
            get { return new Guid("90008803-0000-1000-8000-0002ee000001"); }
        }


        /// <summary>
        /// SoftwareReset characteristic UUID.
        /// </summary>
        public static Guid SoftwareReset
        {
            get { return new Guid("90008804-0000-1000-8000-0002ee000001"); }
        }

        /// <summary>
        /// ProximityAudio characteristic UUID.
        /// </summary>
        public static Guid ProximityAudio
        {
            get { return new Guid("90008805-0000-1000-8000-0002ee000001"); }
        }

        /// <summary>
        /// AudioState characteristic UUID.
        /// </summary>
        public static Guid AudioState
        {
            get { return new Guid("90008806-0000-1000-8000-0002ee000001"); }
        }

        /// <summary>
        /// GearAccessory characteristic UUID.
        /// </summary>
        public static Guid GearAccessory
        {
            // The inspector reads this under NokiaConfig and matches the returned bytes against
            // the known accessory type ids.
            get { return new Guid("90008807-0000-1000-8000-0002ee000001"); }
        }


        /// <summary>
        /// KeyPress characteristic UUID.
        /// </summary>
        public static Guid KeyPress
        {
            get { return new Guid("90008808-0000-1000-8000-0002ee000001"); }
        }

        /////////////////////////////////////////
        // MYRSKY CHARACTERISTICS UUIDS
        ////////////////////////////////////////

        /// <summary>
        /// Myrsky Product Id characteristic UUID.
        /// </summary>
        public static Guid MyrskyProductId
        {
            // The 990033xx characteristics share the base of MyrskyService (99003301) and are
            // numbered after it.
            get { return new Guid("99003302-0000-1000-8000-0002ee000001"); }
        }
        /// <summary>
        /// Myrsky light intensity characteristic UUID.
        /// </summary>
        public static Guid MyrskyLightIntensity
        {
            get { return new Guid("99003303-0000-1000-8000-0002ee000001"); }
        }
        /// <summary>
        /// Myrsky battery low characteristic UUID.
        /// </summary>
        public static Guid MyrskyBatteryLow
        {
            get { return new Guid("99003304-0000-1000-8000-0002ee000001"); }
        }
        /// <summary>
        /// Myrsky double blink characteristic UUID.
        /// </summary>
        public static Guid MyrskyDoubleBlink
        {
            get { return new Guid("99003305-0000-1000-8000-0002ee000001"); }
        }
        /// <summary>
        /// Myrsky restore factory characteristic UUID.
        /// </summary>
        public static Guid MyrskyRestoreFactory
        {
            get { return new Guid("99003306-0000-1000-8000-0002ee000001"); }
        }

        #endregion
    }
}

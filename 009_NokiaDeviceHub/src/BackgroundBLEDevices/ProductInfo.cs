/*
 * Holds the static table of known products, each with a numeric product id, a device type, whether
 * it needs a connection background task, and the properties reported when it is detected. The
 * inspector matches a two-byte id read from the device against this table. Entry 0 is a fallback
 * with id 0 and an empty type. The three Myrsky entries share the same device type and property
 * set and differ only in their colour value.
 */
namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    using System.Collections.Generic;

    internal class ProductInfo
    {
        #region Product Ids

        #region Myrsky Device

        /// <summary>
        /// Each id fits in 16 bits, because the inspector builds the id from two bytes; for example
        /// 0xAE03 comes from bytes 0xAE and 0x03.
        /// </summary>
        internal const uint ProductIdMyrskyWhite = 0x0000AE02;
        internal const uint ProductIdMyrskyGreen = 0x0000AE03;
        internal const uint ProductIdMyrskyOrange = 0x0000AE04;

        #endregion Myrsky Device

        #endregion Product Ids

        /// <summary>
        /// Entry 0 must stay first with an empty type, because the inspector returns Products[0] on
        /// any failure and reads an empty type as "not recognised". A device that reports id 0x0000
        /// also matches this entry and so is reported as unrecognised. Each entry's Properties list
        /// set here replaces the empty list made by the constructor. The day-light intensity is
        /// stored as the decimal string of the Medium value, and each Myrsky entry registers for
        /// the connection task.
        /// </summary>
        internal static readonly IList<ProductInfo> Products = new List<ProductInfo>()
        {
            new ProductInfo(0, string.Empty, false), new ProductInfo(ProductIdMyrskyWhite, ExtendedDeviceProperties.MyrskyDeviceType, true)
               {
                   Properties = new List<DeviceProperty>()
                         {
                            new DeviceProperty(ExtendedDeviceProperties.ConnectionTypeKey, ExtendedDeviceProperties.ConnectionTypeValueBLE),
                            new DeviceProperty(ExtendedDeviceProperties.IsPhoneBatteryListenerKey, ExtendedDeviceProperties.TrueValue),
                            new DeviceProperty(ExtendedDeviceProperties.IsApplicationNotificationListenerKey, ExtendedDeviceProperties.FalseValue),
                            new DeviceProperty(ExtendedDeviceProperties.UserSetDayLightIntensityKey, ((int)(IndicatorColorIntensityType.Medium)).ToString()),
                            new DeviceProperty(ExtendedDeviceProperties.NightModeRange, ExtendedDeviceProperties.DefaultNightModeRange),
                            new DeviceProperty(ExtendedDeviceProperties.ColorKey, ExtendedDeviceProperties.ColorValueWhite)
                         }
               },
            new ProductInfo(ProductIdMyrskyGreen, ExtendedDeviceProperties.MyrskyDeviceType, true)
            {
                Properties = new List<DeviceProperty>()
                         {
                            new DeviceProperty(ExtendedDeviceProperties.ConnectionTypeKey, ExtendedDeviceProperties.ConnectionTypeValueBLE),
                            new DeviceProperty(ExtendedDeviceProperties.IsPhoneBatteryListenerKey, ExtendedDeviceProperties.TrueValue),
                            new DeviceProperty(ExtendedDeviceProperties.IsApplicationNotificationListenerKey, ExtendedDeviceProperties.FalseValue),
                            new DeviceProperty(ExtendedDeviceProperties.UserSetDayLightIntensityKey, ((int)(IndicatorColorIntensityType.Medium)).ToString()),
                            new DeviceProperty(ExtendedDeviceProperties.NightModeRange, ExtendedDeviceProperties.DefaultNightModeRange),
                            new DeviceProperty(ExtendedDeviceProperties.ColorKey, ExtendedDeviceProperties.ColorValueGreen)
                         }
            },
            new ProductInfo(ProductIdMyrskyOrange, ExtendedDeviceProperties.MyrskyDeviceType, true)
            {
                Properties = new List<DeviceProperty>()
                         {
                            new DeviceProperty(ExtendedDeviceProperties.ConnectionTypeKey, ExtendedDeviceProperties.ConnectionTypeValueBLE),
                            new DeviceProperty(ExtendedDeviceProperties.IsPhoneBatteryListenerKey, ExtendedDeviceProperties.TrueValue),
                            new DeviceProperty(ExtendedDeviceProperties.IsApplicationNotificationListenerKey, ExtendedDeviceProperties.FalseValue),
                            new DeviceProperty(ExtendedDeviceProperties.UserSetDayLightIntensityKey, ((int)(IndicatorColorIntensityType.Medium)).ToString()),
                            new DeviceProperty(ExtendedDeviceProperties.NightModeRange, ExtendedDeviceProperties.DefaultNightModeRange),
                            new DeviceProperty(ExtendedDeviceProperties.ColorKey, ExtendedDeviceProperties.ColorValueOrange)
                         }
            },
        };

        /// <summary>
        /// Properties starts as an empty list, so the fallback entry never has a null list.
        /// </summary>
        public ProductInfo(uint id, string type, bool registerConnectionTask)
        {
            this.RegisterForConnectionTask = registerConnectionTask;
            ProductId = id;
            DeviceType = type;
            Properties = new List<DeviceProperty>();
        }

        /// <summary>
        /// The inspector reads this to decide whether to register the connection background task
        /// before it returns the product.
        /// </summary>
        public bool RegisterForConnectionTask { get; private set; }

        /// <summary>
        /// Entries are static and shared by every detection, so changing one of these lists changes
        /// what later detections report for that product.
        /// </summary>
        public IList<DeviceProperty> Properties { get; set; }

        public uint ProductId { get; private set; }

        public string DeviceType { get; private set; }
    }
}

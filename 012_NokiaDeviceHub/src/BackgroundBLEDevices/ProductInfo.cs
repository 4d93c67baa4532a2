namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    using System.Collections.Generic;

    /// <summary>
    /// Consolidate class which holds all the properties of all the devices for which support needs to be added
    /// In order to enable the support for more devices we need to include a new my new product info
    /// </summary>
    internal class ProductInfo
    {
        /// <summary>
        /// ProductIdMyrksyWhite indicates the Product ID of MyrksyWhite acessory
        /// </summary>
        internal const uint ProductIdMyrskyWhite = 0xAE02u;

        /// <summary>
        /// ProductIdMyrksyGreen indicates the Product ID of ProductIdMyrksyGreen acessory
        /// </summary>
        internal const uint ProductIdMyrskyGreen = 0xAE03u;

        /// <summary>
        /// ProductIdMyrksyOrange indicates the Product ID of ProductIdMyrksyOrange acessory
        /// </summary>
        internal const uint ProductIdMyrskyOrange = 0xAE04u;

        /// <summary>
        /// All th product info which we have
        /// </summary>
        internal static readonly IList<ProductInfo> Products = new List<ProductInfo>
        { 
            new ProductInfo(0, string.Empty, false),
            new ProductInfo(ProductIdMyrskyWhite, ExtendedDeviceProperties.MyrskyDeviceType, true) 
            {
                Properties = new List<DeviceProperty>
                {
                    new DeviceProperty(ExtendedDeviceProperties.ConnectionTypeKey, ExtendedDeviceProperties.ConnectionTypeValueBLE),
                    new DeviceProperty(ExtendedDeviceProperties.IsPhoneBatteryListenerKey, ExtendedDeviceProperties.TrueValue),
                    new DeviceProperty(ExtendedDeviceProperties.IsApplicationNotificationListenerKey, ExtendedDeviceProperties.FalseValue),
                    new DeviceProperty(ExtendedDeviceProperties.UserSetDayLightIntensityKey, ExtendedDeviceProperties.DefaultDayLightIntensityValue.ToString()),
                    new DeviceProperty(ExtendedDeviceProperties.NightModeRange, ExtendedDeviceProperties.DefaultNightModeRange),
                    new DeviceProperty(ExtendedDeviceProperties.ColorKey, ExtendedDeviceProperties.ColorValueWhite),
                }
            },
            new ProductInfo(ProductIdMyrskyGreen, ExtendedDeviceProperties.MyrskyDeviceType, true)
            {
                Properties = new List<DeviceProperty>
                {
                    new DeviceProperty(ExtendedDeviceProperties.ConnectionTypeKey, ExtendedDeviceProperties.ConnectionTypeValueBLE),
                    new DeviceProperty(ExtendedDeviceProperties.IsPhoneBatteryListenerKey, ExtendedDeviceProperties.TrueValue),
                    new DeviceProperty(ExtendedDeviceProperties.IsApplicationNotificationListenerKey, ExtendedDeviceProperties.FalseValue),
                    new DeviceProperty(ExtendedDeviceProperties.UserSetDayLightIntensityKey, ExtendedDeviceProperties.DefaultDayLightIntensityValue.ToString()),
                    new DeviceProperty(ExtendedDeviceProperties.NightModeRange, ExtendedDeviceProperties.DefaultNightModeRange),
                    new DeviceProperty(ExtendedDeviceProperties.ColorKey, ExtendedDeviceProperties.ColorValueGreen),
                }
            },
            new ProductInfo(ProductIdMyrskyOrange, ExtendedDeviceProperties.MyrskyDeviceType, true)
            {
                 Properties = new List<DeviceProperty>
                {
                    new DeviceProperty(ExtendedDeviceProperties.ConnectionTypeKey, ExtendedDeviceProperties.ConnectionTypeValueBLE),
                    new DeviceProperty(ExtendedDeviceProperties.IsPhoneBatteryListenerKey, ExtendedDeviceProperties.TrueValue),
                    new DeviceProperty(ExtendedDeviceProperties.IsApplicationNotificationListenerKey, ExtendedDeviceProperties.FalseValue),
                    new DeviceProperty(ExtendedDeviceProperties.UserSetDayLightIntensityKey, ExtendedDeviceProperties.DefaultDayLightIntensityValue.ToString()),
                    new DeviceProperty(ExtendedDeviceProperties.NightModeRange, ExtendedDeviceProperties.DefaultNightModeRange),
                    new DeviceProperty(ExtendedDeviceProperties.ColorKey, ExtendedDeviceProperties.ColorValueOrange),
                }
            }
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductInfo" /> class
        /// </summary>
        /// <param name="id">Product ID</param>
        /// <param name="type">Device Type</param>
        /// <param name="registerConnectionTask">True to register the native connection task, False if not</param>
        public ProductInfo(uint id, string type, bool registerConnectionTask)
        {
            // Products has one entry per colour: 0xAE02 white, 0xAE03 green and 0xAE04 orange. All
            // three use DeviceType "Myrsky" with the connection task flag set. They share the
            // defaults "ble", battery listener "1", app notification listener "0", intensity "3"
            // and night mode "22:00;07:00", and differ only in Color. The id 0 entry has an empty
            // type, the flag cleared and no defaults.
            this.RegisterForConnectionTask = registerConnectionTask;
            this.ProductId = id;
            // The type is not validated, and the id 0 entry passes string.Empty.
            this.DeviceType = type;
            // Properties starts empty, never null. The object initializers in Products run after
            // this constructor and replace the list. An entry built without an initializer, such
            // as id 0, keeps this empty list.
            this.Properties = new List<DeviceProperty>();
        }

        /// <summary>
        /// Gets a value indicating whether Connection task should be registered for this product
        /// </summary>
        public bool RegisterForConnectionTask { get; private set; }

        /// <summary>
        /// Gets or sets Properties
        /// </summary>
        public IList<DeviceProperty> Properties { get; set; }
        
        /// <summary>
        /// Gets ProductId
        /// </summary>
        public uint ProductId { get; private set; }

        /// <summary>
        /// Gets DeviceType
        /// </summary>
        public string DeviceType { get; private set; }
    }
}

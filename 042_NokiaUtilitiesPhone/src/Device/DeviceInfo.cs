namespace Nokia.Utilities.Phone.Device
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Xml.Linq;
    using Microsoft.Phone.Info;

    [CoverageExcludeAttribute]
    public class DeviceInfo : IDeviceInfo
    {
        #region Fields (1)
        /// <summary>
        /// Static, so the memory check runs at most once per process and is shared by every
        /// DeviceInfo instance.
        /// </summary>
        private static bool? _isLowMemoryDevice;
        #endregion Fields

        #region Properties (2)
        /// <summary>
        /// Gets a value indicating whether the device is a low memory device.
        /// </summary>
        public bool IsLowMemoryDevice
        {
            get
            {
                // Lazy caching is not locked; two threads may both compute it, which only repeats
                // the same answer.
                if (!_isLowMemoryDevice.HasValue)
                {
                    _isLowMemoryDevice = GetIsLowMemoryDevice();
                }

                return _isLowMemoryDevice.Value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the device is connected to a charger.
        /// </summary>
        public bool IsOnExternalPower
        {
            get { return DeviceStatus.PowerSource == PowerSource.External; }
        }
        #endregion Properties

        #region Methods (5)
        /// <summary>
        /// Returns the name of the device, including the manufacturer name, e.g Nokia Lumia 920.
        /// </summary>
        /// <param name="properCase">Default false. True converts the models name to title case, e.g "nokia lumia 920" to "Nokia Lumia 920"</param>
        /// <returns>Returns the name of the device, including the manufacturer name.</returns>
        public string GetFullName(bool properCase)
        {
            StringBuilder deviceInfoFull = new StringBuilder();

            string manufacturer = this.GetManufacturer();
            // A null manufacturer is skipped. An empty manufacturer is still appended, followed by
            // a space.
            if (manufacturer != null)
            {
                // Every appended manufacturer carries a trailing space, so a missing model leaves
                // output such as "Nokia " with the space kept.
                deviceInfoFull.AppendFormat("{0} ", properCase ? manufacturer.ToTitleCase() : manufacturer);
            }

            string deviceName = this.GetName();
            if (!string.IsNullOrEmpty(deviceName))
            {
                deviceInfoFull.Append(properCase ? deviceName.ToTitleCase() : deviceName);
            }

            return deviceInfoFull.ToString();
        }

        /// <summary>
        /// Returns the device manufacturer; this is useful when logging crashes and debugging issues exclusive to a particular manufacturer.
        /// </summary>
        /// <returns>Device manufacturer</returns>
        public string GetManufacturer()
        {
            return DeviceStatus.DeviceManufacturer;
        }

        /// <summary>
        /// Returns the device model; this is useful when logging crashes and debugging issues exclusive to a particular device model.
        /// </summary>
        /// <returns>Device model</returns>
        public string GetName()
        {
            return DeviceStatus.DeviceName;
        }

        /// <summary>
        /// Returns a the native path to the app's isolated storage and settings on the device, which can be used to backup the app using an OEM sync environment.
        /// </summary>
        /// <returns>Native path on device as a string</returns>
        public string GetNativeIsolatedStoragePath()
        {
            string nativePath = string.Empty;

            // the App manifest is loaded as an XML document
            XElement xmlDocAppManifest = XElement.Load("WMAppManifest.xml");

            // the ID of the app is found in the "ProductID" attribute of the "App" Xml Node
            XElement appMainfest = (from manifest in xmlDocAppManifest.Descendants("App")
                select manifest).SingleOrDefault();

            // Without an App element the result stays an empty string rather than a partial path.
            if (appMainfest != null)
            {
                // the ProductID is a GUID which looks like "{00000000-0000-0000-0000-000000000000}"
                string guid = appMainfest.Attribute("ProductID").Value;

                // guid without leading and trailing braces
                string strGuidNoBraces = guid.TrimStart(new char[]{'{'}).TrimEnd(new char[]{'}'});                

                // For a ProductID of "{abc}" this gives
                // "\Applications\Data\abc\Data\IsolatedStore".
                nativePath = "\\Applications\\Data\\" + strGuidNoBraces + "\\" + "Data" + "\\" + "IsolatedStore";
            }

            return nativePath;
        }

        /// <summary>
        /// Gets a string representation of the device id.
        /// </summary>
        /// <returns>The device Id.</returns>
        public string GetUniqueId()
        {
            string strDeviceId = string.Empty;
            object uniqueid = null;              
            // If the property is unavailable, an empty string is returned rather than null.
            if (DeviceExtendedProperties.TryGetValue("DeviceUniqueId", out uniqueid))
            {                
                byte[] idBlock;
                idBlock = (byte[])uniqueid;
                // The raw ID bytes are Base64-encoded so they can be logged or sent as text; 20
                // bytes, for example, become 28 characters.
                strDeviceId = Convert.ToBase64String(idBlock);
            }

            return strDeviceId;
        }

        #region Utility Functions
        private static bool GetIsLowMemoryDevice()
        {
            try
            {
                // Check to see how much memory the app can use
                long memoryThreshold = (long)DeviceExtendedProperties.GetValue("ApplicationWorkingSetLimit");

                // Will be around 90 MB for 512 MB devices so 92160 KB is a good indication for detecting 512 MB ram device.
                if (memoryThreshold < 90L * 1024 * 1024)
                {
                    return true;
                }
            }
            catch (ArgumentOutOfRangeException)
            {
            }
            
            return false;
        }
        #endregion Utility Functions
        #endregion Methods
    }
}

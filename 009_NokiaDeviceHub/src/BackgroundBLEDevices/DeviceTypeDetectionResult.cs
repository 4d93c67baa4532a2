using System;
using System.Collections.Generic;

namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    /// <summary>
    /// Contains the device type detection result.
    /// </summary>
    public sealed class DeviceTypeDetectionResult
    {
        #region Constructors

        /// <summary>
        /// Creates a device type detection result object.
        /// </summary>
        public DeviceTypeDetectionResult()
        {
            // Starts as true, so a result counts as detected unless whoever builds it clears the
            // flag.
            Detected = true;
            // Properties is never null; the setter is private, so callers fill this list rather
            // than replace it.
            Properties = new List<DeviceProperty>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Bluetooth Low Energy device address.
        /// </summary>
        public String Address { get; set; }


        /// <summary>
        /// Gets or sets the device type value.
        /// </summary>
        public String Type { get; set; }

        /// <summary>
        /// Gets or sets the state if actually the device was succesfully detected.
        /// This is useful when more than one iteration is required to properly detect the device.
        /// </summary>
        public Boolean Detected { get; set; }


        /// <summary>
        /// Gets or sets the detected device properties.
        /// The properties are not always complete.
        /// Windows Phone application code responsibility is to complete missing properties when possbile.
        /// </summary>
        public IList<DeviceProperty> Properties { get; private set; }

        #endregion
    }
}

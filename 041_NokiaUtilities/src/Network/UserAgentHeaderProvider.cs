/*
 * Builds a user agent value from the phone's manufacturer, device name and firmware version, then
 * caches it in a static field.
 */
namespace Nokia.Utilities.Network
{
    #region Using Directives

    using Microsoft.Phone.Info;

    #endregion

    /// <summary>
    /// Provide UserAgent Header for any request
    /// </summary>
    public static class UserAgentHeaderProvider
    {
        #region Constants and Fields

        private static string userAgentString = string.Empty;

        #endregion

        #region Public Properties

        public static string UserAgentHeader
        {
            get
            {
                if (string.IsNullOrEmpty(userAgentString))
                {
                    // The format is manufacturer, a space, device name, a slash, then firmware
                    // version. The separators keep the result non-empty, so it is built only on
                    // the first read.
                    userAgentString = string.Format("{0} {1}/{2}", DeviceStatus.DeviceManufacturer, DeviceStatus.DeviceName, DeviceStatus.DeviceFirmwareVersion);
                }

                return userAgentString;
            }
        }

        #endregion Public Properties
    }
}

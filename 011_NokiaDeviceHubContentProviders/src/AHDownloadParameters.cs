namespace Nokia.DeviceHub.ContentProviders
{
    using System;
    using System.Threading;
    using Nokia.DeviceHub.Utils;
    using Nokia_DeviceHub_BluetoothRegistryManager;
    using Nokia.DeviceHub.Common;

    /// <summary>
    /// AH download parameter base
    /// </summary>
    public class AHDownloadParameters : IAHDownloadParameters
    {
        /// <summary>
        /// Init ah download parameters with winprt component
        /// </summary>
        /// <param name="winPrtComp">An WinPrt windows component</param>
        public AHDownloadParameters(WinPrtInfoProvider winPrtComp)
        {
            // Country and model are read once here; culture and OS version are read on each
            // access.
            this.CountryCode = winPrtComp.GetUserGeoInfo();
            this.PhoneModel = winPrtComp.GetPhoneModelName();
        }

        /// <summary>
        /// Gets current application country code based on the SIM CARD of the device.
        /// </summary>
        public string CountryCode { get; private set; }

        /// <summary>
        /// Gets phone model.
        /// </summary>
        public string PhoneModel { get; private set; }
            
        /// <summary>
        /// Gets language code used by the device.
        /// </summary>
        public string CultureName
        {
            get
            {
                // The UI culture name uses an underscore, so "en-US" becomes "en_US".
                return Thread.CurrentThread.CurrentUICulture.Name.Replace('-', '_');
            }
        }

        /// <summary>
        /// Gets Windows phone OS version.
        /// </summary>
        public string OsVersionNumber 
        { 
            get 
            {
                // Version.ToString gives every defined part, for example "8.10.12400.0".
                return System.Environment.OSVersion.Version.ToString();
            } 
        }
    }
}

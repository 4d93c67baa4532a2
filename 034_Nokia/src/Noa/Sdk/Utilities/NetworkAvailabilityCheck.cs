/*
 * Exposes the device's current cellular and Wi-Fi state as instance properties, each of which
 * reads the static DeviceNetworkInformation class on every access, so nothing is cached and two
 * reads can differ if connectivity changes in between.
 */
using System.Windows;
using Microsoft.Phone.Net.NetworkInformation;

namespace Nokia.Noa.Sdk.Utilities
{
    /// <summary>
    /// Class for the network availability check
    /// </summary>
    public class NetworkAvailabilityCheck
    {
        #region Public Properties

        /// <summary>
        /// Gets the name of the host network service provider.
        /// </summary>
        public string Operator
        {
            get
            {
                // Read live each time. The class holds no fields, so every instance reports the
                // same device-wide value.
                return DeviceNetworkInformation.CellularMobileOperator;
            }
        }

        /// <summary>
        /// Gets a value that represents whether cellular data is enabled for this 
        /// application.
        /// </summary>
        public bool IsCellularDataEnabled
        {
            get
            {
                return DeviceNetworkInformation.IsCellularDataEnabled;
            }
        }

        /// <summary>
        /// Gets a value that represents whether cellular data roaming is enabled for 
        /// this application.
        /// </summary>
        public bool IsCellularDataRoamingEnabled
        {
            get
            {
                return DeviceNetworkInformation.IsCellularDataRoamingEnabled;
            }
        }

        /// <summary>
        /// Gets a value that represents whether a connection is available and a 
        /// network request may succeed.
        /// </summary>
        public bool IsNetworkAvailable
        {
            get
            {
                // Availability is taken at the moment of the call, so a true result can be out of
                // date by the time a request is actually sent.
                return DeviceNetworkInformation.IsNetworkAvailable;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the Wi-Fi radio is enabled.
        /// </summary>
        public bool IsWiFiEnabled
        {
            get
            {
                return DeviceNetworkInformation.IsWiFiEnabled;
            }
        }


        #endregion
    }
}

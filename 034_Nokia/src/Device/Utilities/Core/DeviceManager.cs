using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Phone.Info;
using Nokia.Device.Utilities.Data;

namespace Nokia.Device.Utilities.Core
{
    /// <summary>
    /// Reads the phone's identity and its active SIM. This phone has no modem: the serial number is
    /// made from the phone's unique id, and the SIM is the ITU test network (MCC 001, MNC 01) unless
    /// the settings NOA_SIM_MCC / NOA_SIM_MNC / NOA_SIM_COUNTRY name another; NOA_SIM=none means no SIM.
    /// </summary>
    internal class DeviceManager
    {
        private readonly bool _includeNetworkDetails;

        internal DeviceManager(bool includeNetworkDetails)
        {
            _includeNetworkDetails = includeNetworkDetails;
        }

        internal DeviceData GetDeviceDetails()
        {
            byte[] uniqueId = UniqueId();
            var imei = new StringBuilder();
            foreach (byte b in uniqueId)
            {
                imei.Append((b % 10).ToString(CultureInfo.InvariantCulture));
                if (imei.Length == 15)
                {
                    break;
                }
            }
            return new DeviceData { IMEI = imei.ToString() };
        }

        /// <summary>The active SIM, or null when the phone has none.</summary>
        internal SimData GetActiveSimDetails()
        {
            if (string.Equals(Environment.GetEnvironmentVariable("NOA_SIM"), "none", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            string mcc = Setting("NOA_SIM_MCC", "001");
            string mnc = Setting("NOA_SIM_MNC", "01");
            string country = Setting("NOA_SIM_COUNTRY", RegionInfo.CurrentRegion.TwoLetterISORegionName);

            byte[] msinHash;
            using (var sha = SHA1.Create())
            {
                msinHash = sha.ComputeHash(Encoding.UTF8.GetBytes("msin:" + Convert.ToBase64String(UniqueId())));
            }

            return new SimData
            {
                MCC = mcc,
                MNC = mnc,
                HashedMSIN = msinHash,
                NetworkMCC = mcc,
                NetworkMNC = mnc,
                LAC = "0",
                CellId = "0",
                CountryCode = country
            };
        }

        private static byte[] UniqueId()
        {
            object value;
            if (DeviceExtendedProperties.TryGetValue("DeviceUniqueId", out value) && value is byte[])
            {
                return (byte[])value;
            }
            return new byte[20];
        }

        private static string Setting(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }
    }
}

using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Phone.Info;

namespace Nokia.Media.AudioAgent.Core.Models.Device
{
    /// <summary>
    /// Reads the phone's identity (IMEI) and its active SIM for the device identifiers. This phone has no modem:
    /// the IMEI digits come from the phone's unique id, and the SIM is the ITU test network (MCC 001, MNC 01)
    /// unless the settings NOA_SIM_MCC / NOA_SIM_MNC name another; NOA_SIM=none means no SIM.
    /// </summary>
    internal sealed class DeviceManager
    {
        private readonly bool _includeNetworkDetails;

        public DeviceManager(bool includeNetworkDetails)
        {
            _includeNetworkDetails = includeNetworkDetails;
        }

        public DeviceDetails GetDeviceDetails()
        {
            var imei = new StringBuilder();
            foreach (byte b in UniqueId())
            {
                imei.Append((b % 10).ToString(CultureInfo.InvariantCulture));
                if (imei.Length == 15)
                {
                    break;
                }
            }

            return new DeviceDetails { IMEI = imei.ToString() };
        }

        /// <summary>The active SIM, or null when the phone has none.</summary>
        public SimDetails GetActiveSimDetails()
        {
            if (string.Equals(Environment.GetEnvironmentVariable("NOA_SIM"), "none", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            string mcc = Setting("NOA_SIM_MCC", "001");
            string mnc = Setting("NOA_SIM_MNC", "01");
            string msin;
            using (var sha = SHA1.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes("msin:" + Convert.ToBase64String(UniqueId())));
                msin = string.Concat(Array.ConvertAll(hash, b => (b % 10).ToString(CultureInfo.InvariantCulture))).Substring(0, 10);
            }

            return new SimDetails
            {
                MCC = mcc,
                MNC = mnc,
                BaseMSIN = msin,
                IMSI = mcc + mnc + msin,
                NetworkMCC = _includeNetworkDetails ? mcc : null,
                NetworkMNC = _includeNetworkDetails ? mnc : null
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

        internal sealed class DeviceDetails
        {
            public string IMEI { get; set; }
        }

        internal sealed class SimDetails
        {
            public string IMSI { get; set; }

            public string BaseMSIN { get; set; }

            public string MCC { get; set; }

            public string MNC { get; set; }

            public string NetworkMCC { get; set; }

            public string NetworkMNC { get; set; }
        }
    }
}

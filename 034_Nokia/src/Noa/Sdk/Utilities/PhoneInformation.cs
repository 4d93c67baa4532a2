using System;
using Microsoft.Phone.Info;

namespace Nokia.Noa.Sdk.Utilities
{
    /// <summary>The phone's identity as the SDK reports it: its unique id (Base64) and its maker and model.</summary>
    internal static class PhoneInformation
    {
        internal static string DeviceUniqueId
        {
            get
            {
                object value;
                if (DeviceExtendedProperties.TryGetValue("DeviceUniqueId", out value) && value is byte[])
                {
                    return Convert.ToBase64String((byte[])value);
                }
                return string.Empty;
            }
        }

        internal static string DeviceManufacturer
        {
            get { return DeviceStatus.DeviceManufacturer; }
        }

        internal static string DeviceName
        {
            get { return DeviceStatus.DeviceName; }
        }
    }
}

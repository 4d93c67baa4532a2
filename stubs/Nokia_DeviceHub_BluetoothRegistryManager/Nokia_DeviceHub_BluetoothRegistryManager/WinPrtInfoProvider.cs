// Stand-in for the native component's phone information provider: country from DEVICEHUB_COUNTRY (default US),
// model name from DEVICEHUB_PHONE_MODEL (default "Phone").
using System;

namespace Nokia_DeviceHub_BluetoothRegistryManager
{
    public sealed class WinPrtInfoProvider : IPhoneCountryInfo
    {
        public string GetUserGeoInfo()
        {
            return Environment.GetEnvironmentVariable("DEVICEHUB_COUNTRY") ?? "US";
        }

        public string GetPhoneModelName()
        {
            return Environment.GetEnvironmentVariable("DEVICEHUB_PHONE_MODEL") ?? "Phone";
        }
    }
}

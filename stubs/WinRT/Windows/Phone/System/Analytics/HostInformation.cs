// Stand-in for Windows.Phone.System.Analytics.HostInformation (Windows Phone 8): the publisher host id
// is a stable Base64 SHA-256 of the stand-in device's hardware id (see HardwareIdentification), the
// same for every app on this device.
using System;
using System.Security.Cryptography;
using Windows.System.Profile;

namespace Windows.Phone.System.Analytics
{
    public static class HostInformation
    {
        public static string PublisherHostId
        {
            get { return Convert.ToBase64String(SHA256.HashData(HardwareIdentification.DeviceId())); }
        }
    }
}

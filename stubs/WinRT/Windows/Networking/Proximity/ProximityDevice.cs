// Stand-in for Windows.Networking.Proximity.ProximityDevice: the phone has an NFC radio only where the setting
// DEVICEHUB_NFC is 1.
using System;

namespace Windows.Networking.Proximity
{
    public sealed class ProximityDevice
    {
        private ProximityDevice()
        {
        }

        public string DeviceId { get { return "NFC#0"; } }

        public static ProximityDevice GetDefault()
        {
            return Environment.GetEnvironmentVariable("DEVICEHUB_NFC") == "1" ? new ProximityDevice() : null;
        }
    }
}

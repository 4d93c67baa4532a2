/*
 * Reports NFC support by checking whether a default proximity device exists; any exception from
 * the lookup counts as unsupported, and the check reruns on every read.
 */
using System;
using Windows.Networking.Proximity;

namespace Nokia.DeviceHub.Utils
{
    public class NfcSupportInfo : INfcSupportInfo
    {
        public bool IsNfcSupported
        {
            get
            {
                try
                {
                    var device = ProximityDevice.GetDefault();
                    return device != null;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
    }
}

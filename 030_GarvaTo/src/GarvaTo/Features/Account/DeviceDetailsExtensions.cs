/*
 * Builds the anonymous-account request from device details. DeviceId uses the IMEI when present
 * and otherwise falls back to the device identifier, so on a device without an IMEI DeviceId and
 * HardwareId carry the same value.
 */
using GarvaTo.Features.ClientSpecific;
using Nokia.Music.Private.Types.AnonAccount;

namespace GarvaTo.Features.Account
{
    internal static class DeviceDetailsExtensions
    {
        public static AnonUserRequestParameters ToAnonAccountParams(this IDeviceDetails deviceDetails)
        {
            var anonParams = new AnonUserRequestParameters
            {
                HardwareId = deviceDetails.DeviceIdentifier,
                ImsiHash = deviceDetails.ImsiHash,
                Mcc = deviceDetails.Mcc
            };

            if (!string.IsNullOrEmpty(deviceDetails.Imei))
            {
                anonParams.DeviceId = deviceDetails.Imei;
            }
            else
            {
                anonParams.DeviceId = deviceDetails.DeviceIdentifier;
            }

            return anonParams;
        }
    }
}

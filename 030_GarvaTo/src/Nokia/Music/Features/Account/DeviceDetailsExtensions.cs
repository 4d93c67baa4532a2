namespace Nokia.Music.Features.Account
{
    using Nokia.Music.Features.ClientSpecific;
    using Nokia.Music.Private.Types.AnonAccount;

    /// <summary>
    /// Maps from the native client platforms DeviceDetails to <see>
    /// <cref>AnonUserRequestParameters</cref>
    /// </see>
    ///  .
    /// </summary>
    /// <remarks>
    /// This should really be moved out the account feature and placed in the platform facade layer.
    /// Need to refactor the account service in order to enable the removal of this method we are dealing
    /// with string literals rather than types.
    /// </remarks>
    internal static class DeviceDetailsExtensions
    {
        /// <summary>
        /// Converts <see cref="IDeviceDetails"/> to <see cref="AnonUserRequestParameters"/>.
        /// </summary>
        /// <param name="deviceDetails">The deviceDetails.</param>
        /// <returns>The resulting account request parameters.</returns>
        public static AnonUserRequestParameters ToAnonAccountParams(this IDeviceDetails deviceDetails)
        {
            // HardwareId is always the device identifier, while DeviceId prefers the IMEI and
            // falls back to the same device identifier when the device has none, so both fields
            // can hold the same value.
            return new AnonUserRequestParameters
            {
                HardwareId = deviceDetails.DeviceIdentifier,
                DeviceId = deviceDetails.HasImei ? deviceDetails.Imei : deviceDetails.DeviceIdentifier,
                ImsiHash = deviceDetails.ImsiHash,
                Mcc = deviceDetails.Mcc
            };
        }
    }
}

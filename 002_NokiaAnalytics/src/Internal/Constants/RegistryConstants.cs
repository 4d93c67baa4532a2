namespace Nokia.Analytics.Internal.Constants
{
    /// <summary>
    ///  Rules for registry constants
    /// </summary>
    static class RegistryConstants
    {
        #region Properties, public

        /// <summary>
        /// Device Information Registry Path
        /// </summary>
        internal const string DEVICE_INFORMATION_PATH_WP8 = @"System\Platform\DeviceTargetingInfo";

        /// <summary>
        /// Device Manufacturer
        /// </summary>
        internal const string DEVICE_MANUFACTURER_WP8 = "PhoneManufacturer";

        /// <summary>
        /// Device Nokia Device Type Designator
        /// </summary>
        internal const string DEVICE_NOKIA_DEVICE_TYPE_DESIGNATOR_WP8 = "PhoneManufacturerModelName";

        /// <summary>
        /// DeviceModel Name
        /// </summary>
        internal const string DEVICE_MODEL_NAME_WP8 = "PhoneModelName";

        /// <summary>
        /// Analytics Key for the registry
        /// </summary>
        internal const string ANALYTICS_KEY = @"Software\OEM\Nokia\Analytics";

        /// <summary>
        /// FUE Key for the registry
        /// </summary>
        internal const string FUE_KEY = @"Software\OEM\Nokia\FUE";

        /// <summary>
        /// Primary Consent variable for the FUE key in the registry
        /// </summary>
        internal const string PRIMARY_CONSENT_STATUS_VALUE = @"TouPpAccepted";

        /// <summary>
        /// Secondary Consent variable for the FUE key in the registry
        /// </summary>
        internal const string SECONDARY_CONSENT_STATUS_VALUE = @"ConsentStatus";

        /// <summary>
        /// Separator character for values in the archive to be stored in the SECONDARY_CONSENT_STATUS_VALUE.
        /// </summary>
        internal const string VALUES_SEPARATOR = "|";

        /// <summary>
        /// Regular expression pattern for cracking the secondary consent status archive, currently of the form CONFIG|TIMESTAMP.
        /// Can expand to NEW_CONFIG|NEW_TIMESTAMP before CONFIG|TIMESTAMP if necessary later, but timestamp should remain
        /// the last element.
        /// </summary>
        internal const string SECONDARY_CONSENT_STATUS_REGEX_PATTERN = @"(?<CONFIG>[0-3]{1})\|?(?<TIMESTAMP>(?:[0-9]*))?";

        #endregion
    }
}

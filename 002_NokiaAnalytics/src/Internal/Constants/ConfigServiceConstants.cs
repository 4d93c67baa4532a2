namespace Nokia.Analytics.Internal.Constants
{
    /// <summary>
    /// Rules for ConfigurationService constraints
    /// </summary>
    static class ConfigServiceConstants
    {
        #region Properties, public

        /// <summary>
        /// A request URL is this path appended to the staging or production host, followed by the
        /// core arguments and then, optionally, the mcc/mnc arguments.
        /// </summary>
        internal const string CCS_URL_REQUEST_PATH_AND_ROOT_PARAMS = "/nac/analyticsEnabler?";
        internal const string CCS_URL_STAGING = "http://ccs-staging.example";
        internal const string CCS_URL_PRODUCTION = "https://ccs.example";
        /// <summary>
        /// The eight placeholders {0}..{7} have to be supplied in exactly this order: protocol
        /// version, device, app name, app version, app type, library version, platform type,
        /// platform version.
        /// </summary>
        internal const string CCS_URL_PARAMETER_FORMAT_CORE_ARGUMENTS = "protocolVersion={0}&device={1}&appName={2}&appVersion={3}&appType={4}&nacVersion={5}&platformType={6}&platformVersion={7}";
        internal const string CCS_URL_PARAMETER_FORMAT_MNC_AND_MCC = "&mcc={0}&mnc={1}";
        /// <summary>
        /// Unit is hours, unlike CCS_EXPIRATION_DEFAULT_VALUE, which is 48 * 60 = 2880.
        /// </summary>
        internal const int CCS_EXPIRATION_IF_BAD_REQUEST = 24; //24 hours.
        internal const int CCS_EXPIRATION_IF_INVALID_RESPONSE = -1;//Never expire the last values if the expiration values could not be pulled from the response.

        /// <summary>
        /// If the value of the expiration header is not set, use this as our default expiration (48hrs)
        /// </summary>
        internal const int CCS_EXPIRATION_DEFAULT_VALUE = 48 * 60;

        internal const int CCS_PROTOCOL_VERSION = 2;

        internal const string CCS_APPLICATION_TYPE = "nokia";
        #endregion
    }
}

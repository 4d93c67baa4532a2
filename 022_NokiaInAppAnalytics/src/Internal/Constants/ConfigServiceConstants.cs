namespace Nokia.InAppAnalytics.Internal.Constants
{
    /// <summary>
    /// This class serves as the reference point for all things related to NAC configuration/over the air
    /// services.
    /// </summary>
    internal static class ConfigServiceConstants
    {
        /// <summary>
        /// This is the server's Request path and root parameter
        /// </summary>
        public const string CCS_URL_REQUEST_PATH_AND_ROOT_PARAMS = "/nac/analyticsEnabler?";

        /// <summary>
        /// This is the development server URL
        /// </summary>
        public const string CCS_URL_STAGING = "http://ccs-staging.example";

        /// <summary>
        /// This is the production server URL
        /// </summary>
        public const string CCS_URL_PRODUCTION = "https://ccs.example";

        /// <summary>
        /// This is the request URL parameter format, which contains all the core system arguments
        /// </summary>
        public const string CCS_URL_PARAMETER_FORMAT_CORE_ARGUMENTS = @"protocolVersion={0}&device={1}&appName={2}&appVersion={3}&appType={4}&nacVersion={5}&platformType={6}&platformVersion={7}";

        /// <summary>
        /// If we receive a 400 HTTP response (e.g. a Bad Request) from the server, the next HTTP requests will be delayed from happening for
        /// X number of hours.
        /// </summary>
        public const int CCS_EXPIRATION_IF_BAD_REQUEST = 24 /* hours */;

        /// <summary>
        /// This is the request URL parameter format, which contains EXTRA OPTIONAL fields, such as
        /// MCC and MNC codes.  These codes may not be present, and so they have their own special format
        /// string.
        /// </summary>
        public const string CCS_URL_PARAMETER_FORMAT_MNC_AND_MCC = @"&mcc={0}&mnc={1}";

        /// <summary>
        /// This is the protocol version expected from the server
        /// </summary>
        public const int CCS_PROTOCOL_VERSION = 2;

        /// <summary>
        /// This is the application type expected from the server
        /// </summary>
        public const string CCS_APPLICATION_TYPE = @"nokia";
    }
}

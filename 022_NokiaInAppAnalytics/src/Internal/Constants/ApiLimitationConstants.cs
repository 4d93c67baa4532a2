namespace Nokia.InAppAnalytics.Internal.Constants
{
    /// <summary>
    /// This class contains constants that set limits on the API.
    /// 
    /// All limits are described in Data collection and delivery guidelines (page 27).
    /// </summary>
    internal static class ApiLimitationConstants
    {
        /// <summary>
        /// The discrete maximum number of discrete custom event keys (up to 40 of them allowed).
        /// </summary>
        public const int MAXIMUM_CUSTOM_PARAMETER_DISCRETE_KEYS = MAXIMUM_CUSTOM_PARAMETER_CLIENT_KEYS + 10;

        /// <summary>
        /// Maximum number of custom parameters allowed by the client (up to 30 of them allowed).
        /// </summary>
        public const int MAXIMUM_CUSTOM_PARAMETER_CLIENT_KEYS = 30;

        /// <summary>
        /// Maximum number of additional system custom parameters allowed by the system api (up to 10 of them allowed).
        /// </summary>
        public const int MAXIMUM_CUSTOM_PARAMETER_API_INTERNAL_KEYS = 10;

        /// <summary>
        /// Maximum number of characters in key for the custom parameters (255 character limit).
        /// </summary>
        public const int MAXIMUM_CUSTOM_PARAMETER_KEY_LENGTH = 255;

        /// <summary>
        /// Value member length limit placed on custom parameters (1000 character limit).
        /// </summary>
        public const int MAXIMUM_VALUE_LENGTH = 1000;

        /// <summary>
        /// Maximum value screen or event name length.
        /// </summary>
        public const int MAXIMUM_SCREEN_OR_EVENT_NAME_LENGTH = 100;

        /// <summary>
        /// Maximum mcc / mnc length.
        /// </summary>
        public const int MAXIMUM_MCCMNC_LENGTH = 6;

        /// <summary>
        /// Maximum client version length
        /// </summary>
        public const int MAXIMUM_CLIENT_VERSION_LENGTH = 32;

        /// <summary>
        /// Maximum client name
        /// </summary>
        public const int MAXIMUM_CLIENT_NAME_LENGTH = 32;

        /// <summary>
        /// Maximum client key
        /// </summary>
        public const int MAXIMUM_CLIENT_KEY_LENGTH = 100;

        /// <summary>
        /// Maximum app langauge
        /// </summary>
        public const int MAXIMUM_APP_LANGUAGE_LENGTH = 100;

        /// <summary>
        /// Maximum number of events you can have in the counters dictionary
        /// </summary>
        public const int MAXIMUM_EVENTS_IN_COUNTERS = 100;

        /// <summary>
        /// Maximum number of simulatenous clients that can be used within the AAC library
        /// </summary>
        public const int MAXIMUM_SIMULTANEOUS_CLIENTS = 10;
    }
}

namespace Nokia.InAppAnalytics.Internal.Constants
{
    /// <summary>
    /// JSON_PREFIX and JSON_PREFIX_NO_SPACES are two spellings of one prefix and differ only by the
    /// space before '='. The trailing space in DEVELOPMENT_PLATFORM is part of the value.
    /// </summary>
    internal static class JsonProtocolConstants
    {
        /// <summary>
        /// Signifies that this is an application type
        /// </summary>
        public const string APPLICATION_TYPE = "app";

        /// <summary>
        /// Windows Phone version we are certified for
        /// </summary>
        public const string PLATFORM_NAME = "WP";

        /// <summary>
        /// The trailing space is intentional - it makes it easier to read C# what is being sent to CCS
        /// </summary>
        public const string DEVELOPMENT_PLATFORM = "Csharp ";

        /// <summary>
        /// The JSON prefix we expect all packets to have
        /// </summary>
        public const string JSON_PREFIX = "e =";

        /// <summary>
        /// The JSON prefix we expect all packets to have but without spacing for convenience
        /// </summary>
        public const string JSON_PREFIX_NO_SPACES = "e=";
    }
}

namespace Nokia.InAppAnalytics.Internal.Constants
{
    /// <summary>
    /// SESSION_DURATION uses AAC_PREFIX, which is declared after it; C# constants allow this, and
    /// the key resolves to "aac.session.duration". The parent keys resolve to "aac.domain.app.*",
    /// and ClientTypeUtils builds "aac.domain.type.&lt;type&gt;" from the same parts.
    /// </summary>
    internal static class StandardCustomParameters
    {
        /// <summary>
        /// Key we will use to store the session duration in seconds
        /// </summary>
        public const string SESSION_DURATION = AAC_PREFIX + @"session.duration";

        /// <summary>
        /// Key that we use for this library's "general" variables.
        /// </summary>
        public const string AAC_PREFIX = @"aac.";

        /// <summary>
        /// Key that we use to translate into a string form of the ClientType enum.
        /// </summary>
        public const string AAC_DOMAIN_TYPE = @"domain.type.";

        /// <summary>
        /// This key contains an app session id that is shared for Middleware. An application
        /// only will provide its regular session ID, but a middleware will provide its
        /// parent application's session ID.
        /// </summary>
        public const string PARENT_APP_SESSION_ID = AAC_PREFIX + @"domain.app.session.id";

        /// <summary>
        /// Contains the parent app's key
        /// </summary>
        public const string PARENT_APP_KEY = AAC_PREFIX + @"domain.app.key";

        /// <summary>
        /// Contains the parent app's version
        /// </summary>
        public const string PARENT_APP_VERSION = AAC_PREFIX + @"domain.app.version";

        /// <summary>
        /// Contains the parent app's name
        /// </summary>
        public const string PARENT_APP_NAME = AAC_PREFIX + @"domain.app.name";
        
    }
}

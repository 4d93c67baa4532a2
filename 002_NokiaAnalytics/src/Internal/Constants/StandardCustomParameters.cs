/*
 * Standard custom parameter names built on the aac. prefix. A constant may reference AAC_PREFIX
 * before its declaration, so SESSION_DURATION resolves to aac.session.duration.
 */
namespace Nokia.Analytics.Internal.Constants
{
    /// <summary>
    /// Constants for the standard Custom Parameter names
    /// </summary>
    internal static class StandardCustomParameters
    {
        #region public properties
        public const string SESSION_DURATION = AAC_PREFIX + "session.duration";

        internal const string AAC_PREFIX = "aac.";
        /// <summary>
        /// Has no prefix and ends with a dot, so it is a fragment rather than a complete name.
        /// </summary>
        internal const string AAC_DOMAIN_TYPE = "domain.type.";

        internal const string PARENT_APP_SESSION_ID = AAC_PREFIX + "domain.app.session.id";
        internal const string PARENT_APP_KEY = AAC_PREFIX + "domain.app.key";
        internal const string PARENT_APP_VERSION = AAC_PREFIX + "domain.app.version";
        internal const string PARENT_APP_NAME = AAC_PREFIX + "domain.app.name";
        internal const string EMPTY_VALUE_MARK = "EMPTY_VALUE";
        #endregion
    }
}

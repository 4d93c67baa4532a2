/*
 * HTTP request constants and a pair of regexes built on one character set.
 */
namespace Nokia.Analytics.Internal.Constants
{
    /// <summary>
    /// Rules for network protocol communication between Analytics and CiS
    /// </summary>
    static class NetworkProtocolConstants
    {
        #region Properties, public

        internal const string PROTOCOL_HTTP_CONTENT_TYPE_URL_ENCODED = "application/x-www-form-urlencoded";
        internal const string PROTOCOL_HTTP_METHOD_POST = "POST";
        internal const string PROTOCOL_HTTP_METHOD_GET = "GET";
        /// <summary>
        /// Anchored only at the start and quantified with *, so it always matches, possibly with an
        /// empty result, covering the leading run of allowed characters.
        /// </summary>
        internal const string OWASPAcceptableRegExFormat = @"^[\p{L}\p{N}\p{Zs}-._+=/]*";
        /// <summary>
        /// The same character set negated, so each match is a single character outside it.
        /// </summary>
        internal const string OWASPNegatedRegExFormat = @"[^\p{L}\p{N}\p{Zs}-._+=/]";


        #endregion
    }
}

namespace Nokia.InAppAnalytics.Internal.Constants
{
    /// <summary>
    /// In the negated pattern, any single match means the input holds a character other than a
    /// letter, digit, space separator or the listed punctuation. Both patterns must keep the same
    /// character class.
    /// </summary>
    internal static class NetworkProtocolConstants
    {
        /// <summary>
        /// HTTP content type - url encoded is what we expect to see back from CCS.
        /// </summary>
        public const string PROTOCOL_HTTP_CONTENT_TYPE_URL_ENCODED = "application/x-www-form-urlencoded";

        /// <summary>
        /// HTTP POST string (uppercase per protocol)
        /// </summary>
        public const string PROTOCOL_HTTP_METHOD_POST = "POST";

        /// <summary>
        /// HTTP GET string (uppercase per protocol)
        /// </summary>
        public const string PROTOCOL_HTTP_METHOD_GET = "GET";

        /// <summary>
        /// HTTP content encoding header
        /// </summary>
        public const string PROTOCOL_HTTP_HEADER_CONTENT_ENCODING = "Content-Encoding";

        /// <summary>
        /// HTTP content encoding header - Deflate setting
        /// </summary>
        public const string PROTOCOL_HTTP_HEADER_CONTENT_ENCODING_DEFLATE = "Deflate";

        /// <summary>
        /// 
        /// Rule to check for invalid chars! - IMPORTANT:  \p accepts + and + accepts other whitespace!  Due to a few specific characters like
        /// +, we can't just use \p for both, as it would allow invalid chars.
        /// 
        /// </summary>
        public const string OWASPAcceptableRegExFormat = @"^[\p{L}\p{N}\p{Zs}-._+=/]*";

        /// <summary>
        /// This is the negated expression of the above; NO invalid characters should be present.
        /// </summary>
        public const string OWASPNegatedRegExFormat = @"[^\p{L}\p{N}\p{Zs}-._+=/]";
    }
}

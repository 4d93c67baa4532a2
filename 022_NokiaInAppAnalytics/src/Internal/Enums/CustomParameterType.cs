namespace Nokia.InAppAnalytics.Internal.Enums
{
    /// <summary>
    /// ApiLimitationConstants caps Client keys at 30 and Internal keys at 10, giving the 40-key
    /// total. The two sets must not share a key.
    /// </summary>
    internal enum CustomParameterType
    {
        /// <summary>
        /// Provided by the client
        /// </summary>
        Client,

        /// <summary>
        /// Provided by the API - may not overlap with Client-provided!
        /// </summary>
        Internal
    }
}

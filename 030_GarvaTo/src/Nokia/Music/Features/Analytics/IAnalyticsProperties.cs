namespace Nokia.Music.Features.Analytics
{
    /// <summary>
    /// Session id shared by analytics records from this client instance.
    /// </summary>
    public interface IAnalyticsProperties
    {
        /// <summary>
        /// Global session id for the clients current instance.
        /// </summary>
        string SessionId { get; set; }

        /// <summary>
        /// Generate a new session id for the current client instance.
        /// </summary>
        void GenerateNewSessionId();
    }
}

namespace Nokia.Service.Analytics
{
    /// <summary>
    /// Analytics collector settings interface used to determine product key and version for analytics collector
    /// </summary>
    public interface IAnalyticsCollectorSettings
    {
        /// <summary>
        /// Gets the key.
        /// </summary>
        string Key { get; }

        /// <summary>
        /// Gets the version.
        /// </summary>
        string Version { get; }
    }
}

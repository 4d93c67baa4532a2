namespace Nokia.DeviceHub.Discovery
{
    /// <summary>
    /// Type of discovery
    /// </summary>
    public enum DiscoveryType
    {
        /// <summary>
        /// The two discovery modes callers can ask a discoverer for.
        /// </summary>
        Periodic,
        Continuous
    };
}

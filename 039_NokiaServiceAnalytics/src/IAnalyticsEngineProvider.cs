namespace Nokia.Service.Analytics
{
    /// <summary>
    /// Analytics engine provider definition
    /// </summary>
    public interface IAnalyticsEngineProvider
    {
        /// <summary>
        /// Creates a new <see cref="IAnalyticsEngine"/>
        /// </summary>
        /// <returns> Analytics engine instance </returns>
        IAnalyticsEngine Create();
    }
}

namespace Nokia.DeviceHub.Discovery.Common
{
    /// <summary>
    /// IUdpMessage
    /// </summary>
    public interface IUdpMessage
    {
        /// <summary>
        /// Get message content.
        /// </summary>
        string Content { get; }
    }
}

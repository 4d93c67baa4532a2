namespace Nokia.DeviceHub.Discovery.Common.Implementation
{
    /// <summary>
    /// implements IUdpMessage interface
    /// </summary>
    public class UdpMessage : IUdpMessage
    {
        /// <summary>
        /// Gets or sets content of message
        /// </summary>
        public string Content
        {
            get;
            set;
        }
    }
}

namespace Nokia.DeviceHub.Discovery.Common
{
    /// <summary>
    /// Event data of Send done
    /// </summary>
    public class UdpClientDoneEventArgs : System.EventArgs
    {
        /// <summary>
        /// Success is false only when a socket operation reports an error; timeouts and closed
        /// sockets report true.
        /// </summary>
        public UdpClientDoneEventArgs(bool success)
        {
            Success = success;
        }

        /// <summary>
        /// Gets or sets success indicator
        /// </summary>
        public bool Success
        {
            get;
            private set;
        }
    }
}

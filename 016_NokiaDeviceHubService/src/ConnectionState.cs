namespace Nokia.DeviceHub.Service
{
    /// <summary>
    /// Connection state type
    /// </summary>
    public enum ConnectionStateType
    {
        /// <summary>
        /// not connected nor connecting
        /// </summary>
        None = 0,

        /// <summary>
        /// connecting on-going
        /// </summary>
        Connecting,

        /// <summary>
        /// Connection failed
        /// </summary>
        ConnectionFailed
    }

    /// <summary>
    /// Connection state status type
    /// </summary>
    public enum ConnectionStatusType
    {
        /// <summary>
        /// Success
        /// </summary>
        Success = 0, 

        /// <summary>
        /// Fail
        /// </summary>
        Fail
    }
}

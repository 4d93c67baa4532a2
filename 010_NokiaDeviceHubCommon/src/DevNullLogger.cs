namespace Nokia.DeviceHub.Common
{
    /// <summary>
    /// Logger that basically does nothing.  Setting the logger to an instance
    /// of this class means no logging, meaning no performance impact, but
    /// no application logging.
    /// </summary>
    public class DevNullLogger : ILogger
    {
        /// <summary>
        /// Every method is an empty body, so all messages, including Analytics, are discarded.
        /// </summary>
        public void Info(string msg)
        {
        }

        public void Warning(string msg)
        {
        }

        public void Error(string msg)
        {
        }

        public void Debug(string msg)
        {
        }

        public void Analytics(string msg)
        {
        }
    }
}

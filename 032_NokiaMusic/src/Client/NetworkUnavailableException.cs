using System;
using System.Net;

namespace Nokia.Music
{
    /// <summary>
    /// The device has no network connection.
    /// </summary>
    public class NetworkUnavailableException : ApiCallFailedException
    {
        public NetworkUnavailableException()
            : base("No network is available")
        {
        }

        public NetworkUnavailableException(string message)
            : base(message)
        {
        }

        public NetworkUnavailableException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

    }
}

using System;
using System.Net;

namespace Nokia.Music
{
    /// <summary>
    /// A network is connected but the music service could not be reached through it (e.g. a sign-in portal answered instead).
    /// </summary>
    public class NetworkLimitedException : ApiCallFailedException
    {
        public NetworkLimitedException()
            : base("The network connection is limited")
        {
        }

        public NetworkLimitedException(string message)
            : base(message)
        {
        }

        public NetworkLimitedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

    }
}

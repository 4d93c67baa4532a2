using System;
using System.Net;

namespace Nokia.Music
{
    /// <summary>
    /// No client id was supplied, so the music service cannot be called.
    /// </summary>
    public class ApiCredentialsRequiredException : Exception
    {
        public ApiCredentialsRequiredException()
            : base("A client id is required to call the music service")
        {
        }

        public ApiCredentialsRequiredException(string message)
            : base(message)
        {
        }

        public ApiCredentialsRequiredException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

    }
}

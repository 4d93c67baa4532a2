using System;
using System.Net;

namespace Nokia.Music
{
    /// <summary>
    /// The service refused the client id or the user's token (403 or 401).
    /// </summary>
    public class InvalidApiCredentialsException : ApiCallFailedException
    {
        public InvalidApiCredentialsException()
            : base("The music service refused the credentials")
        {
        }

        public InvalidApiCredentialsException(string message)
            : base(message)
        {
        }

        public InvalidApiCredentialsException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public InvalidApiCredentialsException(string message, Exception innerException, HttpStatusCode? statusCode)
            : base(message, innerException, statusCode)
        {
        }
    }
}

using System;
using System.Net;

namespace Nokia.Music
{
    /// <summary>
    /// The music service is not available in the current country or region.
    /// </summary>
    public class ApiNotAvailableException : ApiCallFailedException
    {
        public ApiNotAvailableException()
            : base("The music service is not available here")
        {
        }

        public ApiNotAvailableException(string message)
            : base(message)
        {
        }

        public ApiNotAvailableException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

    }
}

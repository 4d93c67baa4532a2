using System;
using System.Net;

namespace Nokia.Music
{
    /// <summary>
    /// A call to the music service failed; StatusCode holds the service's answer when there was one.
    /// </summary>
    public class ApiCallFailedException : Exception
    {
        public ApiCallFailedException()
            : base("The music service call failed")
        {
        }

        public ApiCallFailedException(string message)
            : base(message)
        {
        }

        public ApiCallFailedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public ApiCallFailedException(HttpStatusCode? statusCode)
            : base(statusCode.HasValue ? "The music service answered " + (int)statusCode.Value + " " + statusCode.Value : "The music service call failed")
        {
            this.StatusCode = statusCode;
        }

        public ApiCallFailedException(string message, Exception innerException, HttpStatusCode? statusCode)
            : base(message, innerException)
        {
            this.StatusCode = statusCode;
        }

        public HttpStatusCode? StatusCode { get; private set; }
    }
}

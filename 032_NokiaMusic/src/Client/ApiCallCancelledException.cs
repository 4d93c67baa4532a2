using System;
using System.Net;

namespace Nokia.Music
{
    /// <summary>
    /// The caller cancelled the request before it completed.
    /// </summary>
    public class ApiCallCancelledException : ApiCallFailedException
    {
        public ApiCallCancelledException()
            : base("The music service call was cancelled")
        {
        }

        public ApiCallCancelledException(string message)
            : base(message)
        {
        }

        public ApiCallCancelledException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

    }
}

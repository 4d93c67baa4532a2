using System;
using System.Net;

namespace Nokia.Music
{
    /// <summary>
    /// The request could not be sent (connection or secure channel failure).
    /// </summary>
    public class SendFailureException : ApiCallFailedException
    {
        public SendFailureException()
            : base("The request could not be sent")
        {
        }

        public SendFailureException(string message)
            : base(message)
        {
        }

        public SendFailureException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

    }
}

using System;
using System.Net;

namespace Nokia.Music
{
    /// <summary>
    /// The outcome of a call to the music service: its status code and, when it failed, the error
    /// and the body the service sent with it.
    /// </summary>
    public class Response
    {
        protected Response()
        {
        }

        public Response(HttpStatusCode? statusCode, Guid? requestId)
        {
            this.StatusCode = statusCode;
            this.RequestId = requestId ?? Guid.Empty;
        }

        public Response(HttpStatusCode? statusCode, Exception error, string errorResponseBody, Guid? requestId, DateTime? serverUtcTime = null)
            : this(statusCode, requestId)
        {
            this.Error = error;
            this.ErrorResponseBody = errorResponseBody;
            this.ServerUtcTime = serverUtcTime;
        }

        public HttpStatusCode? StatusCode { get; internal set; }

        /// <summary>
        /// The content type the service answered with, if any.
        /// </summary>
        public string ContentType { get; internal set; }

        public Exception Error { get; internal set; }

        /// <summary>
        /// The body of a failed response, for logging.
        /// </summary>
        public string ErrorResponseBody { get; internal set; }

        /// <summary>
        /// The id the request was sent with, so a response can be matched to its request.
        /// </summary>
        public Guid RequestId { get; internal set; }

        /// <summary>
        /// The service's clock at the time of the answer, read from its Date header.
        /// </summary>
        public DateTime? ServerUtcTime { get; internal set; }

        /// <summary>
        /// Whether the answer carried the music service's own header: true for an answer of the
        /// service (even an error status), false for one from something else on the network, null
        /// when no answer came.
        /// </summary>
        public bool? FoundGarvaToHeader { get; internal set; }

        /// <summary>
        /// The body the service answered, as text (a successful JSON answer), so a caller can
        /// cache it and parse it again later.
        /// </summary>
        public string RawResponse { get; internal set; }

        public bool Succeeded
        {
            get { return this.Error == null; }
        }

        /// <summary>
        /// True when no answer came within MusicClient.RequestTimeout.
        /// </summary>
        public bool RequestTimedOut
        {
            get { return this.Error is TimeoutException || (this.Error != null && this.Error.InnerException is TimeoutException); }
        }
    }
}

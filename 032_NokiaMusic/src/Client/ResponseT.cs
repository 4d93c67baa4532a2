using System;
using System.Net;

namespace Nokia.Music
{
    /// <summary>
    /// A response carrying a result of type T when the call succeeded.
    /// </summary>
    public class Response<T> : Response
    {
        protected Response()
        {
        }

        public Response(HttpStatusCode? statusCode, T result, Guid? requestId)
            : base(statusCode, requestId)
        {
            this.Result = result;
        }

        public Response(HttpStatusCode? statusCode, string contentType, T result, Guid? requestId)
            : this(statusCode, result, requestId)
        {
            this.ContentType = contentType;
        }

        public Response(HttpStatusCode? statusCode, Exception error, string errorResponseBody, Guid? requestId, DateTime? serverUtcTime = null)
            : base(statusCode, error, errorResponseBody, requestId, serverUtcTime)
        {
        }

        public T Result { get; internal set; }
    }
}

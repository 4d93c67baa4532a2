using System;
using System.Net;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.HttpTransfer
{
    /// <summary>
    /// The outcome of a request of the Windows build (NetworkManager): the response body, the
    /// result as an internal error code (NoError for a 2xx answer, ErrorInResponse for an error
    /// answer whose body says more), the HTTP status and the server's clock.
    /// </summary>
    internal class HttpResponseCompleteEventArgs : EventArgs
    {
        internal HttpResponseCompleteEventArgs(string response, NoaErrorPrivate error, HttpStatusCode httpStatusCode, DateTime serverTimestamp)
        {
            Response = response;
            Error = error;
            HttpStatusCode = httpStatusCode;
            ServerTimestamp = serverTimestamp;
        }

        internal string Response { get; private set; }

        internal NoaErrorPrivate Error { get; private set; }

        internal HttpStatusCode HttpStatusCode { get; private set; }

        internal DateTime ServerTimestamp { get; private set; }
    }
}

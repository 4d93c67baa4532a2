namespace Nokia.Utilities.Network
{
    using System;
    using System.IO;
    using System.Net;

    /// <summary>
    /// Wrapper for WebRequest and HttpWebRequest to encapsulate methods we use and return
    /// our own wrapper for WebResponse and HttpWebResponse
    /// </summary>
    public interface IHttpWebRequest
    {
        /// <summary>
        /// Gets or sets the value of the Accept HTTP header.
        /// </summary>
        string Accept { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the request should follow redirection responses.
        /// </summary>
        bool AllowAutoRedirect { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the request will handle requests as GZip compressed.
        /// </summary>
        bool AllowGZip { get; set; }

        /// <summary>
        /// Gets or sets a value that controls whether the response data will be buffered.
        /// </summary>
        bool AllowReadStreamBuffering { get; set; }

        /// <summary>
        /// Gets or sets the value of the Content-type HTTP header.
        /// </summary>
        string ContentType { get; set; }

        /// <summary>
        /// Gets or sets the cookies associated with the request.
        /// </summary>
        CookieContainer CookieContainer { get; set; }

        /// <summary>
        /// Gets or sets authentication information for the request.
        /// </summary>
        ICredentials Credentials { get; set; }

        /// <summary>
        /// Returns whether the current http web request has timed out.
        /// </summary>
        bool HasTimedOut { get; }

        /// <summary>
        /// Returns whether a response from our request is available.
        /// </summary>
        bool HaveResponse { get; }

        /// <summary>
        /// Gets or sets the name/value pairs that make up the HTTP headers to the HTTP request.
        /// </summary>
        WebHeaderCollection Headers { get; set; }

        /// <summary>
        /// Gets or sets the method for the request.
        /// </summary>
        string Method { get; set; }

        /// <summary>
        /// Gets the URI of the Internet resource associated with the request.
        /// </summary>
        Uri RequestUri { get; }

        /// <summary>
        /// Returns whether the app supports reporting on cookies.
        /// </summary>
        bool SupportsCookieContainer { get; }

        /// <summary>
        /// Gets or sets the time-out for the request.
        /// </summary>
        TimeSpan TimeOutDuration { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the default credentials are used with the request.
        /// </summary>
        bool UseDefaultCredentials { get; set; }

        /// <summary>
        /// Gets or sets the value of the User-agent HTTP header.
        /// </summary>
        string UserAgent { get; set; }

        /// <summary>
        /// Aborts a Web request.
        /// </summary>
        void Abort();

        /// <summary>
        /// Begins an asynchronous request for a Stream object to use to write data for asynchronous web requests.
        /// </summary>
        /// <param name="uri">The URI to request</param>
        /// <param name="callback">The <see cref="AsyncCallback"/> delegate</param>
        /// <param name="state">An object containing state information for this asynchronous request</param>
        void BeginGetRequestStream(Uri uri, AsyncCallback callback, object state);

        /// <summary>
        /// Begins an asynchronous request to an Internet resource.
        /// </summary>
        /// <param name="callback">The <see cref="AsyncCallback"/> delegate</param>
        /// <param name="state">An object containing state information for this asynchronous request</param>
        void BeginGetResponse(AsyncCallback callback, object state);

        /// <summary>
        /// Begins an asynchronous request to an Internet resource.
        /// </summary>
        /// <param name="uri">The URI to request</param>
        /// <param name="callback">The <see cref="AsyncCallback"/> delegate</param>
        /// <param name="state">An object containing state information for this asynchronous request</param>
        void BeginGetResponse(Uri uri, AsyncCallback callback, object state);

        /// <summary>
        /// Ends an asynchronous request for a Stream object to use to write data.
        /// </summary>
        /// <param name="asyncResult">The pending request for a stream</param>
        /// <returns>A Stream object to use to write request data</returns>
        Stream EndGetRequestStream(IAsyncResult asyncResult);

        /// <summary>
        /// Returns an HTTP response from an Internet resource.
        /// </summary>
        /// <param name="asyncResult">The pending request for a response</param>
        /// <returns>The response from the Internet resource</returns>
        IWebResponse EndGetResponse(IAsyncResult asyncResult);

        /// <summary>
        /// Returns an HTTP response from an Internet resource.
        /// </summary>
        /// <param name="asyncResult">The pending request for a response</param>
        /// <param name="requestCanceled">Has the request been canceled</param>
        /// <returns>The response from the Internet resource</returns>
        IWebResponse EndGetResponse(IAsyncResult asyncResult, out bool requestCanceled);
    }
}

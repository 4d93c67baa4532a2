using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using Nokia.InAppAnalytics.Internal.Logging;

namespace Nokia.InAppAnalytics.Internal.Requests
{
    /// <summary>
    /// A wrapper class for sending any kind of HTTP request to AA services, with some additional helper methods and properties.
    /// </summary>
    internal abstract class WebAnalyticsRequest
    {
        /// <summary>
        /// The actual HTTP request object.
        /// </summary>
        private readonly HttpWebRequest webRequest;

        /// <summary>
        /// The time stamp in UTC from when this HTTP request actually started.
        /// </summary>
        private readonly DateTime startTimeUtc;

        /// <summary>
        /// The constructor to construct a new WebAnalyticsRequest object
        /// using a URI, and assuming that the actual HTTP request starts from now.
        /// </summary>
        /// <param name="requestUrl">The URI for the server.</param>
        protected WebAnalyticsRequest(Uri requestUrl) :
            this(requestUrl, DateTime.UtcNow)
        {
        }

        /// <summary>
        /// The constructor to construct a new WebAnalyticsRequest object
        /// using a URI, and including the actual request start time,
        /// which should normally be less than or equal to DateTime.UtcNow.
        /// </summary>
        /// <param name="requestUrl">The URI for the server.</param>
        /// <param name="dateTime">Timestamp for the time the request was created in UTC.</param>
        protected WebAnalyticsRequest(Uri requestUrl, DateTime dateTime) :
            this(System.Net.WebRequest.Create(requestUrl) as HttpWebRequest, dateTime)
        {
        }

        /// <summary>
        /// The constructor to construct a new WebAnalyticsRequest object
        /// using a HTTP request, and assuming that the provided HTTP request was started now.
        /// </summary>
        /// <param name="request">The actual HTTP request.</param>
        protected WebAnalyticsRequest(HttpWebRequest request) :
            this(request, DateTime.UtcNow)
        {
        }

        /// <summary>
        /// The constructor to construct a new WebAnalyticsRequest object
        /// using a HTTP request and providing the request start time,
        /// which should normally be less than or equal to DateTime.UtcNow.
        /// </summary>
        /// <param name="request">The actual HTTP request.</param>
        /// <param name="dateTime">Timestamp for the time the request was created in UTC.</param>
        protected WebAnalyticsRequest(HttpWebRequest request, DateTime dateTime)
        {
            // The request may be null when WebRequest.Create returns something other than an
            // HttpWebRequest, since the "as" cast yields null; every member then dereferences it.
            webRequest = request;
            startTimeUtc = dateTime;
        }

        /// <summary>
        /// If an HTTP request has not already responded, abort it.
        /// </summary>
        public void AbortIfActive()
        {
            // HaveResponse becomes true once a response has arrived, so a request that already
            // completed is left alone rather than aborted.
            if (!webRequest.HaveResponse)
            {
                webRequest.Abort();
            }
        }

        /// <summary>
        /// The async operation to begin sending a POST type HTTP request.
        /// </summary>
        /// <param name="callback">The callback method when the async operation has returned.</param>
        /// <param name="state">The current state within this async operation.</param>
        public IAsyncResult BeginGetRequestStream(AsyncCallback callback, object state)
        {
            // The caller gets the IAsyncResult back and must finish the call with
            // EndGetRequestStream on this same request.
            return this.webRequest.BeginGetRequestStream(callback, state);
        }

        /// <summary>
        /// The async operation to begin receiving the response from the host.
        /// </summary>
        /// <param name="callback">The callback method when the async operation has returned.</param>
        public void BeginGetResponse(AsyncCallback callback)
        {
            // BeginGetResponse is started from a BackgroundWorker, so it is not issued on the
            // calling thread, and this method returns before the request is even begun.
            var worker = new BackgroundWorker();

            worker.DoWork += (sender, args) =>
                {
                    // This wrapper, not the caller's state, is passed as the async state, so the
                    // callback can recover the WebAnalyticsRequest from AsyncState and call
                    // EndGetResponse on it.
                    this.webRequest.BeginGetResponse(callback, this);
                };

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// The async function to end the async operation to telemetry host for getting
        /// the response.
        /// </summary>
        /// <param name="asynchronousResult">The object with async results.</param>
        /// <returns>An HttpWebResponse object, or null if none was received.</returns>
        public HttpWebResponse EndGetResponse(IAsyncResult asynchronousResult, out HttpStatusCode? statusCode)
        {
            // The hash code is that of the underlying HttpWebRequest, so this id matches across
            // all log lines for one request.
            LoggingManager.InfoEntry(LogCategory.WebRequests, "webReqId: 0x{0:x8}", this.GetHashCode());

            HttpWebResponse response = null;

            statusCode = null;

            try
            {
                // A successful EndGetResponse yields the response; HTTP error statuses arrive as a
                // WebException instead and are handled below.
                response = this.webRequest.EndGetResponse(asynchronousResult) as HttpWebResponse;
                statusCode = response.StatusCode;
            }
            catch (WebException exception)
            {
                LoggingManager.Exception(exception);

                // For error statuses such as 404 or 500 the exception still carries the server
                // response, so the caller receives it and its status code.
                response = exception.Response as HttpWebResponse;

                if (response != null)
                {
                    statusCode = response.StatusCode;
                }
                else
                {
                    // No response exists (for example a timeout, abort or name resolution
                    // failure), so the caller gets null for both the response and the status code.
                    statusCode = null;

                    WebExceptionStatus webExceptionStatus = exception.Status;

                    LoggingManager.Critical("webReqId: 0x{0:x8}, unable to get http status code after web exception! Web exception status: {1}", this.GetHashCode(), webExceptionStatus);
                }  
            }

            LoggingManager.InfoExit(LogCategory.WebRequests, "webReqId: 0x{0:x8}, statusCode: {1}", this.GetHashCode(), statusCode);

            // The response is returned undisposed; the caller owns it and must close it.
            return response;
        }

        /// <summary>
        /// Gets the DateTime which was passed by the constructor, indicating the time from which the request was actually started in UTC.
        /// </summary>
        public DateTime StartTimeUtc
        {
            get { return this.startTimeUtc; }
        }

        /// <summary>
        /// Retrieves the actual HTTP request object.
        /// </summary>
        protected HttpWebRequest HttpRequest
        {
            get { return this.webRequest; }
        }
        
        /// <summary>
        /// The async function to end the async operation to telemetry host for getting
        /// request stream.
        /// </summary>
        /// <param name="asynchronousResult">The object with async results.</param>
        /// <returns>A Stream object.</returns>
        protected Stream EndGetRequestStream(IAsyncResult asynchronousResult)
        {
            return this.webRequest.EndGetRequestStream(asynchronousResult);
        }

        /// <summary>
        /// A specific GetHashCode implementation to help in logging. Overrides the base
        /// implementation which provides the hash code for the current instance.
        /// </summary>
        /// <returns>
        /// The hash code for the underlying <see cref="HttpWebRequest" /> object.
        /// </returns>
        public override int GetHashCode()
        {
            // Equal hash codes identify the same underlying HttpWebRequest, which keeps logged
            // request ids consistent between wrapper and request.
            return this.webRequest.GetHashCode();
        }
    }
}

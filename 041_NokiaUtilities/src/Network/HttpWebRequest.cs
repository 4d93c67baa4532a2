using System;
using System.IO;
using System.Net;
using System.Threading;
using Nokia.Utilities.Logging;

namespace Nokia.Utilities.Network
{
    /// <summary>
    /// Wraps an instance of System.Net.HttpWebRequest
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Wrapping a native class, we can't do this.")]
    [CoverageExcludeAttribute]
    public class HttpWebRequest : IHttpWebRequest
    {
        /// <summary>
        /// Holds the caller's callback so CustomCallback can forward to it after the timer is
        /// stopped.
        /// </summary>
        private AsyncCallback _callback;
        private System.Net.HttpWebRequest _httpWebRequest;
        private TimeSpan _timeOutDuration;
        /// <summary>
        /// Set only while a response is pending with a non-zero timeout, and cleared when the
        /// response callback runs.
        /// </summary>
        private Timer _timer;
        /// <summary>
        /// Initializes an instance of the Nokia.Utilities.Network.HttpWebRequest class
        /// </summary>
        public HttpWebRequest()
        {
            // Headers collected here before the request exists are copied onto the real request
            // when it is created, and this property is then swapped for the real request's
            // collection.
            Headers = new WebHeaderCollection();
            // One minute by default; TimeSpan.Zero turns the timer off.
            TimeOutDuration = TimeSpan.FromMinutes(1);
            AllowAutoRedirect = true;
            AllowReadStreamBuffering = true;
            Method = "GET";
            AllowGZip = true;
        }

        public bool AllowGZip { get; set; }

        public string Accept
        {
            // Reads and writes the wrapped request directly, so this throws until
            // BeginGetRequestStream or BeginGetResponse with a URI has created it.
            get { return _httpWebRequest.Accept; }
            set { _httpWebRequest.Accept = value; }
        }

        public bool AllowAutoRedirect { get; set; }

        /// <summary>
        /// Gets the wrapped System.Net.HttpWebRequest.AllowReadStreamBuffering
        /// </summary>
        public bool AllowReadStreamBuffering { get; set; }

        /// <summary>
        /// Gets or sets the wrapped System.Net.HttpWebRequest.CookieContainer property
        /// </summary>
        /// <value>
        /// The container.
        /// </value>
        public CookieContainer CookieContainer
        {
            get { return _httpWebRequest.CookieContainer; }
            set { _httpWebRequest.CookieContainer = value; }
        }

        public bool HaveResponse
        {
            get { return _httpWebRequest.HaveResponse; }
        }

        /// <summary>
        /// Gets or sets the wrapped System.Net.HttpWebRequest.Headers property
        /// </summary>
        public WebHeaderCollection Headers { get; set; }

        /// <summary>
        /// Gets or sets the wrapped System.Net.HttpWebRequest.Method property
        /// </summary>
        public string Method { get; set; }

        public Uri RequestUri
        {
            // Null-dependent like Accept: valid only after the request has been created.
            get { return ((WebRequest)_httpWebRequest).RequestUri; }
        }

        public bool SupportsCookieContainer
        {
            get { return _httpWebRequest.SupportsCookieContainer; }
        }

        public string UserAgent { get; set; }
		
		public string ContentType { get; set; }

        /// <summary>
        /// Gets the credentials.
        /// </summary>
        /// <value>
        /// The credentials.
        /// </value>
        public ICredentials Credentials
        {
            get { return ((WebRequest)_httpWebRequest).Credentials; }
            set { ((WebRequest)_httpWebRequest).Credentials = value; }
        }

        /// <summary>
        /// Gets a value indicating whether [use default credentials].
        /// </summary>
        /// <value>
        /// <c>true</c> if [use default credentials]; otherwise, <c>false</c>.
        /// </value>
        public bool UseDefaultCredentials
        {
            get { return ((WebRequest)_httpWebRequest).UseDefaultCredentials; }
            set { ((WebRequest)_httpWebRequest).UseDefaultCredentials = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has timed out.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has timed out; otherwise, <c>false</c>.
        /// </value>
        public bool HasTimedOut { get; private set; }

        /// <summary>
        /// Aborts the wrapped System.Net.HttpWebRquest
        /// </summary>
        public void Abort()
        {
            // Abort can be called before any request exists, for example from cleanup code, so a
            // null request is skipped.
            if (_httpWebRequest != null)
            {
                ((WebRequest)_httpWebRequest).Abort();
            }
        }

        /// <summary>
        /// Begins an asynchronous System.Net.HttpWebRequest.BeginGetRequestStream operation
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="callback">An System.AsyncCallback delegate that references the method to invoke when the operation is complete</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous BeginGetRequestStream request from other requests</param>
        public void BeginGetRequestStream(Uri uri, AsyncCallback callback, object state)
        {
            // Each instance wraps exactly one request, so a second begin call is refused.
            if (_httpWebRequest != null)
            {
                throw new InvalidOperationException("HttpWebRequest has already been initiated.");
            }


            _httpWebRequest = (System.Net.HttpWebRequest)WebRequest.Create(uri);
            // Must run after Create and before Method is set, since it copies the queued headers,
            // content type and flags onto the new request.
            ConfigureHttpRequestProperties();

            ((WebRequest)_httpWebRequest).Method = Method;
            try
            {
                ((WebRequest)_httpWebRequest).BeginGetRequestStream(callback, state);
            }
            catch (Exception)
            {
                // invoke callback to handle any more specific error reporting
                callback(new RequestExceptionAsyncResult { AsyncState = state });
            }
        }

        /// <summary>
        /// Begins an asynchronous System.Net.HttpWebRequest.BeginGetResponse operation
        /// </summary>
        /// <param name="callback">An System.AsyncCallback delegate that references the method to invoke when the operation is complete</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous BeginGetResponse request from other requests</param>
        public void BeginGetResponse(AsyncCallback callback, object state)
        {
            if (_httpWebRequest == null)
            {
                throw new InvalidOperationException("HttpWebRequest should have been initiated by BeginGetRequestStream.");
            }

            // GZip and the timer are set up only here, not in BeginGetRequestStream, so the
            // timeout covers just the wait for a response.
            PrepareGZip();

            PrepareTimeOut(callback);

            try
            {
                _httpWebRequest.BeginGetResponse(CustomCallback, state);
            }
            catch (Exception)
            {
                // A synchronous failure is still reported through the callback, which stops the
                // timer and lets EndGetResponse return null.
                CustomCallback(new RequestExceptionAsyncResult { AsyncState = state });
            }
        }

        /// <summary>
        /// Begins an asynchronous System.Net.HttpWebRequest.BeginGetResponse operation
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="callback">An System.AsyncCallback delegate that references the method to invoke when the operation is complete</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous BeginGetResponse request from other requests</param>
        /// <exception cref="System.InvalidOperationException">HttpWebRequest has already been initiated.</exception>
        public void BeginGetResponse(Uri uri, AsyncCallback callback, object state)
        {
            if (_httpWebRequest != null)
            {
                throw new InvalidOperationException("HttpWebRequest has already been initiated.");
            }


            _httpWebRequest = (System.Net.HttpWebRequest)WebRequest.Create(uri);
            ConfigureHttpRequestProperties();

            ((WebRequest)_httpWebRequest).Method = Method;
            PrepareGZip();

            PrepareTimeOut(callback);

            try
            {
                ((WebRequest)_httpWebRequest).BeginGetResponse(CustomCallback, state);
            }
            catch (Exception)
            {
                CustomCallback(new RequestExceptionAsyncResult { AsyncState = state });
            }
        }

        /// <summary>
        /// Ends an asynchronous System.Net.HttpWebRequest.BeginGetRequestStream operation
        /// </summary>
        /// <param name="asyncResult">The pending request for a stream.</param>
        /// <returns>The stream used to write request data.</returns>
        public Stream EndGetRequestStream(IAsyncResult asyncResult)
        {
            // Returns null on a WebException or a substituted error result, so callers must check
            // for null rather than catch.
            Stream stream = null;
            try
            {
                if (!(asyncResult is RequestExceptionAsyncResult))
                {
                    stream = ((WebRequest)_httpWebRequest).EndGetRequestStream(asyncResult);
                }
            }
            catch (WebException)
            {
            }

            return stream;
        }

        /// <summary>
        /// Ends an asynchronous System.Net.HttpWebRequest.BeginGetResponse operation
        /// </summary>
        /// <param name="asyncResult">The pending request for a response.</param>
        /// <param name="requestCanceled">flag indicating the request was canceled when called.</param>
        /// <returns>The wrapped Nokia.Utilities.Network.WebResponse</returns>
        public IWebResponse EndGetResponse(IAsyncResult asyncResult, out bool requestCanceled)
        {
            System.Net.WebResponse response = null;
            requestCanceled = false;

            try
            {

                // A substituted error result has no real operation behind it, so passing it to
                // EndGetResponse would throw.
                if (!(asyncResult is RequestExceptionAsyncResult))
                {
                    response = ((WebRequest)_httpWebRequest).EndGetResponse(asyncResult);
                }

            }
            catch (WebException webEx)
            {
                Logger.Warning(this, "WebException in Nokia.Utilities.Network.HttpWebRequest.EndGetResponse");
                // A timeout triggers Abort, which surfaces here as RequestCanceled; check
                // HasTimedOut to tell it apart from a manual cancel.
                requestCanceled = webEx.Status == WebExceptionStatus.RequestCanceled;
                // Error responses such as 404 still carry a body and status, so they are wrapped
                // rather than dropped.
                response = webEx.Response;
            }
            catch (ArgumentException)
            {
                Logger.Error(this, "ArgumentException in Nokia.Utilities.Network.HttpWebRequest.EndGetResponse - possible header corruption");
                return null;
            }

            return WebResponseFactory.Create(response);
        }

        public IWebResponse EndGetResponse(IAsyncResult asyncResult)
        {
            bool isCanceled;
            return EndGetResponse(asyncResult, out isCanceled);
        }

        private void PrepareGZip()
        {
            if (AllowGZip)
            {
                _httpWebRequest.Headers[HttpRequestHeader.AcceptEncoding] = "gzip, deflate";
            }
        }

        protected virtual void ConfigureHttpRequestProperties()
        {
            if (_httpWebRequest == null)
            {
                throw new InvalidOperationException("Bad internal state?!?");
            }

            if (Headers != null)
            {
                foreach (var key in Headers.AllKeys)
                {
                    _httpWebRequest.Headers[key] = Headers[key];
                }
            }

            // From here on, Headers points at the live request's collection, so later header
            // writes go straight to the request.
            Headers = _httpWebRequest.Headers;

            _httpWebRequest.ContentType = ContentType;

            _httpWebRequest.AllowReadStreamBuffering = AllowReadStreamBuffering;
            _httpWebRequest.AllowAutoRedirect = AllowAutoRedirect;
            _httpWebRequest.UserAgent = UserAgent ?? UserAgentHeaderProvider.UserAgentHeader;
            // The header above takes the caller's value, or the provider's value if none was set;
            // the property is then replaced by the provider's value for later reads.
            UserAgent = UserAgentHeaderProvider.UserAgentHeader;
        }

        private void PrepareTimeOut(AsyncCallback callback)
        {
            _callback = callback;
            // Zero means no timeout, so no timer is created.
            if (TimeOutDuration != TimeSpan.Zero)
            {
                StartTimer();
            }

            // Reset after the timer starts; with a very short duration the timer could fire first
            // and this would overwrite its true.
            HasTimedOut = false;
        }

        /// <summary>
        /// Gets or sets the time out duration.
        /// </summary>
        /// <value>
        /// The time out duration.
        /// </value>
        /// <exception cref="ArgumentOutOfRangeException">timeOutDuration must be TimeSpan.Zero or greater</exception>
        public TimeSpan TimeOutDuration
        {
            get { return _timeOutDuration; }
            set
            {
                if (value < TimeSpan.Zero)
                {
                    throw new ArgumentOutOfRangeException("value", "TimeOutDuration must be TimeSpan.Zero or greater");
                }
                _timeOutDuration = value;
            }
        }

        private void StartTimer()
        {
            _timer = new Timer(TimeOutReached);
            // Fires once after the duration; a period of -1 stops it from repeating. A duration
            // above about 24.8 days overflows the int cast.
            _timer.Change((int)TimeOutDuration.TotalMilliseconds, Timeout.Infinite);
        }

        private void CustomCallback(IAsyncResult result)
        {
            // The timer is disposed before the caller is notified so that a late tick cannot abort
            // a request that has already finished.
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }

            _callback(result);
        }

        private void TimeOutReached(object obj)
        {
            HasTimedOut = true;
            // Aborting makes the pending response complete with RequestCanceled, which then runs
            // CustomCallback.
            Abort();
        }
    }
}

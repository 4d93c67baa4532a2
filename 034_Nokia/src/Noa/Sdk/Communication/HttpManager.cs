/*
 * Sends one HTTP request asynchronously and reports the outcome through the ResponseComplete
 * event. A 60-second dispatcher timer aborts the request if no reply arrives. A constructor builds
 * the HttpWebRequest, optionally with authorization and device headers. Execute starts the timer
 * on the UI thread and then either writes the body through BeginRequest before asking for the
 * response, or goes straight to BeginResponse. BeginResponse reads the body as text or as base64,
 * updates the engine's server time offset from the Date header, and turns failures into event
 * arguments. The timer callback, the network callbacks and a follow-up HEAD request that checks
 * the device clock share the flags _requestCancelled, _requestCompleted and _requestForServerTime.
 */
namespace Nokia.Noa.Sdk.Communication
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Threading;
    using Nokia.Noa.Sdk.Core;
    using Nokia.Noa.Sdk.Data.SerializationClasses;
    using Nokia.Noa.Sdk.Protocol;
    using Nokia.Noa.Sdk.Utilities;
    using Nokia.Noa.Sdk.Utilities.NAC;

    internal partial class HttpManager
    {
        /// <summary>
        /// Timeout in seconds, used as the timer interval in Execute; if it elapses first,
        /// HttpTimeout aborts the request.
        /// </summary>
        private const int NetworkTimeout = 60;

        /// <summary>
        /// When true, BeginResponse reads the body as raw bytes and passes it on as a base64 string
        /// instead of reading it as text.
        /// </summary>
        private bool _base64Mode;

        private DispatcherTimer _httpTimer;
        /// <summary>
        /// Set by HttpTimeout just before aborting; BeginRequest and BeginResponse read it to
        /// report a NetworkUnAvailableException instead of the error that the abort itself
        /// produces.
        /// </summary>
        private bool _requestCancelled;
        /// <summary>
        /// Set as soon as BeginResponse runs, so that a timer tick arriving afterwards does not
        /// abort a request that has already answered.
        /// </summary>
        private bool _requestCompleted;
        /// <summary>
        /// Set when a failed response triggers a HEAD request for the server clock; on the next
        /// BeginResponse it selects the branch that compares the Date header with the device clock
        /// instead of reporting a body.
        /// </summary>
        private bool _requestForServerTime;

        /// <summary>
        /// Backing field for ResponseComplete; changed only through the compare-and-swap add and
        /// remove accessors.
        /// </summary>
        private HttpResponseCompleteEventHandler complete;
        private NoaGenericResponseHandler requestCommandComplete;

        private HttpWebRequest request;
        private string requestContent;

        #region Constructor

        /// <summary>
        /// The chained constructor runs first, because SetHeaderValues writes into the Request that
        /// it creates.
        /// </summary>
        internal HttpManager(RequestBuilder<DataClass> builderObj)
            : this(builderObj.RestUriP, builderObj.HttpMethodP, builderObj.RequestContent)
        {
            this.SetHeaderValues(builderObj.OAuthHeader);
        }

        /// <summary>
        /// The method is upper-cased so that the ordinal comparisons with "POST" and "PUT" here and
        /// in Execute match any casing, e.g. "post" becomes "POST".
        /// </summary>
        internal HttpManager(Uri requestUri, string method, string requestContent)
        {
            this.Request = (HttpWebRequest)WebRequest.Create(requestUri);
            this.Request.Method = method.ToUpperInvariant();
            this.RequestContent = requestContent;

            if (string.CompareOrdinal(this.Request.Method, "POST") == 0
                || string.CompareOrdinal(this.Request.Method, "PUT") == 0)
            {
                // Only methods that carry a body get a content type; BeginRequest writes
                // RequestContent unchanged.
                this.Request.ContentType = "application/x-www-form-urlencoded";
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Each accessor combines or removes the handler from the delegate it last read and retries
        /// if another thread replaced the field meanwhile, so concurrent subscriptions are not
        /// lost.
        /// </summary>
        internal event HttpResponseCompleteEventHandler ResponseComplete
        {
            add
            {
                HttpResponseCompleteEventHandler previousHandler;
                HttpResponseCompleteEventHandler currentHandler = this.complete;

                do
                {
                    previousHandler = currentHandler;
                    HttpResponseCompleteEventHandler newHandler = (HttpResponseCompleteEventHandler)
                                                         Delegate.Combine(previousHandler, value);
                    currentHandler =
                        System.Threading.Interlocked.CompareExchange<HttpResponseCompleteEventHandler>(
                        ref this.complete, newHandler, previousHandler);
                }
                while (currentHandler != previousHandler);
            }
            remove
            {
                HttpResponseCompleteEventHandler previousHandler;
                HttpResponseCompleteEventHandler currentHandler = this.complete;

                do
                {
                    previousHandler = currentHandler;
                    HttpResponseCompleteEventHandler newHandler = (HttpResponseCompleteEventHandler)
                                                         Delegate.Remove(previousHandler, value);
                    currentHandler =
                        System.Threading.Interlocked.CompareExchange<HttpResponseCompleteEventHandler>(
                        ref this.complete, newHandler, previousHandler);
                }
                while (currentHandler != previousHandler);
            }
        }

        /// <summary>
        /// Raised with null after a POST or PUT body has been written, even if the write was
        /// skipped because AsyncState was not an HttpManager or failed.
        /// </summary>
        internal event NoaGenericResponseHandler RequestComplete
        {
            // Uses the same compare-and-swap retry loop as ResponseComplete, on
            // requestCommandComplete.
            add
            {
                NoaGenericResponseHandler previousHandler;
                NoaGenericResponseHandler currentHandler = this.requestCommandComplete;

                do
                {
                    previousHandler = currentHandler;
                    NoaGenericResponseHandler newHandler = (NoaGenericResponseHandler)Delegate.Combine(previousHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<NoaGenericResponseHandler>(ref this.requestCommandComplete, newHandler, previousHandler);
                }
                while (currentHandler != previousHandler);
            }

            remove
            {
                NoaGenericResponseHandler previousHandler;
                NoaGenericResponseHandler currentHandler = this.requestCommandComplete;

                do
                {
                    previousHandler = currentHandler;
                    NoaGenericResponseHandler newHandler = (NoaGenericResponseHandler)Delegate.Remove(previousHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<NoaGenericResponseHandler>(ref this.requestCommandComplete, newHandler, previousHandler);
                }
                while (currentHandler != previousHandler);
            }
        }
        #endregion

        #region Public Propertys
        private HttpWebRequest Request
        {
            get
            {
                return this.request;
            }

            set
            {
                this.request = value;
            }
        }

        /// <summary>
        /// Body text that BeginRequest writes for POST and PUT; it is set only by the constructor.
        /// </summary>
        internal string RequestContent
        {
            get
            {
                return this.requestContent;
            }

            private set
            {
                this.requestContent = value;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Call this before Execute; BeginResponse reads the flag only when the reply arrives.
        /// </summary>
        internal void SetBase64Mode(bool base64Mode)
        {
            this._base64Mode = base64Mode;
        }

        /// <summary>
        /// POST and PUT go through BeginRequest to write the body first; other methods wait
        /// directly for the response. BeginResponse also calls this again to send the server-time
        /// HEAD request.
        /// </summary>
        internal void Execute()
        {
            // DispatcherTimer must be created and started on the UI thread. Each call adds another
            // Tick subscription, so a second Execute, such as the clock probe, leaves HttpTimeout
            // attached twice. It is queued before the request starts, so it runs before
            // BeginResponse's queued stop, however quickly the reply comes.
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                // The timer instance is reused, so the HEAD re-run restarts the same timer.
                if (this._httpTimer == null)
                {
                    this._httpTimer = new DispatcherTimer();
                }

                // With 60, the interval is one minute.
                this._httpTimer.Interval = new TimeSpan(0, 0, NetworkTimeout);
                this._httpTimer.Tick += this.HttpTimeout;
                this._httpTimer.Start();
            });

            if (string.CompareOrdinal(this.Request.Method, "POST") == 0
                            || string.CompareOrdinal(this.Request.Method, "PUT") == 0)
            {
                IAsyncResult asyncResult = this.Request.BeginGetRequestStream(new AsyncCallback(this.BeginRequest), this);
            }
            else
            {
                IAsyncResult asyncResult = this.Request.BeginGetResponse(new AsyncCallback(this.BeginResponse), this);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Logs the status and body, then raises ResponseComplete; when nobody has subscribed, the
        /// result is dropped without logging.
        /// </summary>
        private void OnResponseComplete(HttpResponseCompleteEventArgs e)
        {

            if (this.complete != null)
            {
                Logger.Log(this, "Status: " + e.Error);
                Logger.Log(this, "Response: " + e.Response);
                this.complete(e);
            }
        }

        /// <summary>
        /// Both headers are added only when an OAuth header is present; with a null or empty value
        /// the request carries neither authorization nor device details.
        /// </summary>
        private void SetHeaderValues(string oauthHeader)
        {
            if (!string.IsNullOrEmpty(oauthHeader))
            {
                this.Request.Headers[HttpRequestHeader.Authorization] = oauthHeader;
                this.Request.Headers["X-Nokia-Original-User-Agent"] = this.GetDeviceVersionDetails();
            }
        }

        /// <summary>
        /// Builds a user-agent string of the form "WP/major.minor(manufacturer name/os/unique id)"
        /// from the phone information, the OS version and the executing assembly's version.
        /// </summary>
        private string GetDeviceVersionDetails()
        {
            string deviceManufacturer = PhoneInformation.DeviceManufacturer;
            string deviceName = PhoneInformation.DeviceName;
            string osVersion = System.Environment.OSVersion.ToString();

            string assemblyInfo = Assembly.GetExecutingAssembly().FullName;
            string[] assemblyVersionSplit = Regex.Split(assemblyInfo, "\\,");
            string[] assemblyVersionSplit2 = Regex.Split(assemblyVersionSplit[1], "=");
            string[] assemblyVersionSplit3 = Regex.Split(assemblyVersionSplit2[1], "\\.");
            string Majorversion = assemblyVersionSplit3[0] + "." + assemblyVersionSplit3[1];
            return "WP/" + Majorversion + "(" + deviceManufacturer + " " + deviceName + "/" + osVersion + "/" + PhoneInformation .DeviceUniqueId + ")";
        }

        /// <summary>
        /// Timer tick handler; the _requestCompleted check skips the abort once BeginResponse has
        /// started.
        /// </summary>
        private void HttpTimeout(object sender, EventArgs e)
        {
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                if (!this._requestCompleted)
                {
                    if (this._httpTimer.IsEnabled)
                    {
                        this._httpTimer.Stop();
                    }

                    this._requestCancelled = true;
                    // The abort makes the pending Begin callback run, and because
                    // _requestCancelled is already true that callback reports
                    // NetworkUnAvailableException.
                    this.Request.Abort();
                }
            });
        }

        /// <summary>
        /// Callback of BeginGetRequestStream. It writes RequestContent, and disposing the writer
        /// closes the request stream before the response is requested.
        /// </summary>
        private void BeginRequest(IAsyncResult ar)
        {
            HttpManager httpManager = ar.AsyncState as HttpManager;
            if (httpManager != null)
            {
                try
                {
                    using (StreamWriter streamwriter = new StreamWriter(httpManager.Request.EndGetRequestStream(ar)))
                    {
                        streamwriter.Write(this.RequestContent);
                    }

                    // If the timer cancelled the request after the write succeeded, no response is
                    // requested and this method does not raise ResponseComplete.
                    if (!this._requestCancelled)
                    {
                        httpManager.Request.BeginGetResponse(new AsyncCallback(this.BeginResponse), httpManager);
                    }
                }
                catch (Exception ex)
                {
                    // No request stream (a connection failure, or the timeout's abort) is reported
                    // as BeginResponse reports a failed or cancelled request.
                    this.OnResponseComplete(new HttpResponseCompleteEventArgs(ar, string.Empty, this._requestCancelled ? new NetworkUnAvailableException() : ex, new DateTime()));
                }
            }

            // Raised at the end of every call, whatever the outcome, and before any response has
            // arrived.
            if (this.requestCommandComplete != null)
            {
                this.requestCommandComplete(null);
            }
        }

        /// <summary>
        ///  This function handles the response for the HTTP request
        /// </summary>
        /// <param name="ar">The argument that was passed to the HTTP request</param>
        private void BeginResponse(IAsyncResult ar)
        {
            // Completion is marked first so that a later tick cannot abort the request; the timer
            // is stopped through the dispatcher because DispatcherTimer belongs to the UI thread.
            this._requestCompleted = true;
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                if (this._httpTimer.IsEnabled)
                {
                    this._httpTimer.Stop();
                }
            });

            HttpResponseCompleteEventArgs respCompleteEventargs;
            HttpManager httpManager = ar.AsyncState as HttpManager;
            // A cancelled request is not read at all; the outer else reports
            // NetworkUnAvailableException.
            if (!this._requestCancelled)
            {
                // Normal requests take this branch; the else branch handles the HEAD request that
                // checks the clock.
                if (!this._requestForServerTime)
                {
                    HttpWebResponse response = null;
                    if (httpManager != null)
                    {
                        try
                        {
                            // Get the response stream
                            response = (HttpWebResponse)httpManager.Request.EndGetResponse(ar);
                            if (response != null)
                            {
                                Stream receiveStream = response.GetResponseStream();
                                if (this._base64Mode)
                                {
                                    // Store the base64 encoded image data
                                    byte[] buffer = new byte[2048];
                                    // The whole body is copied into memory in 2048-byte chunks
                                    // before encoding; 5000 bytes take reads of 2048, 2048 and
                                    // 904, and then a read of 0 ends the loop.
                                    byte[] imgBuf;
                                    using (MemoryStream memStream = new MemoryStream())
                                    {
                                        using (BinaryReader reader = new BinaryReader(receiveStream))
                                        {
                                            int byteCount;
                                            while ((byteCount = reader.Read(buffer, 0, 2048)) > 0)
                                            {
                                                memStream.Write(buffer, 0, byteCount);
                                            }

                                            imgBuf = memStream.ToArray();
                                        }
                                    }

                                    // A default DateTime (year 1) stands for "no server time"; the
                                    // offset is updated only when Date parses to another value.
                                    DateTime dt = new DateTime();

                                    if (response.Headers["Date"] != null)
                                    {
                                        DateTime.TryParse(response.Headers["Date"], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out dt);

                                        //" HH:mm:ss" format eg."Sun, 15 Aug 2010 21:05:43 GMT" 
                                        if (dt != new DateTime())
                                        {
                                            // The offset is server time minus device time: a Date
                                            // of 12:00:30 against a device UTC time of 12:00:00
                                            // gives +30 seconds.
                                            NoaEngine.Instance.ServerTimeOffset = dt - DateTime.UtcNow;
                                        }
                                    }

                                    // Only the two success paths pass an expiry; error results
                                    // keep the default.
                                    this.OnResponseComplete(new HttpResponseCompleteEventArgs(ar, Convert.ToBase64String(imgBuf), null, dt, this.ExpiryTime(response)));
                                }
                                else
                                {
                                    // Text path: the whole body is read as one string, and the
                                    // Date handling matches the base64 path.
                                    using (StreamReader reader = new StreamReader(receiveStream))
                                    {
                                        DateTime dt = new DateTime();

                                        if (response.Headers["Date"] != null)
                                        {
                                            DateTime.TryParse(response.Headers["Date"], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out dt);
                                        }

                                        //" HH:mm:ss" format eg."Sun, 15 Aug 2010 21:05:43 GMT" ;
                                        if (dt != new DateTime())
                                        {
                                            NoaEngine.Instance.ServerTimeOffset = dt - DateTime.UtcNow;
                                        }

                                        this.OnResponseComplete(new HttpResponseCompleteEventArgs(ar, reader.ReadToEnd(), null, dt, ExpiryTime(response)));
                                    }
                                }
                            }
                        }
                        catch (WebException webexception)
                        {
                            // Every WebException is first logged as a general error; a 401 and
                            // selected server statuses also log a more specific event.
                            NacLogger.Log("ser_naerrgen", null);
                            if (webexception.Response != null)
                            {
                                HttpStatusCode statusCode = ((HttpWebResponse)webexception.Response).StatusCode;
                                if (statusCode == HttpStatusCode.Unauthorized)
                                {
                                    // A 401 tells the engine that the client configuration is
                                    // invalid; no ResponseComplete is raised for it.
                                    NoaEngine.Instance.RaiseInvalidClientConfigurationEvent();

                                    var details = new Dictionary<string, string>();
                                    details.Add("ser_naerrcl_err", "notAuthorized");

                                    NacLogger.Log("ser_naerrcl", details);
                                }
                                else
                                {
                                    // These statuses only log an extra event; every response other
                                    // than 401 still goes on to report its error body.
                                    if (statusCode == HttpStatusCode.NotFound
                                         || statusCode == HttpStatusCode.RequestTimeout
                                         || statusCode == HttpStatusCode.BadGateway
                                         || statusCode == HttpStatusCode.InternalServerError
                                         || statusCode == HttpStatusCode.ServiceUnavailable)
                                    {
                                        var nacParams = new Dictionary<string, string>();
                                        nacParams.Add("ser_naerr_err", statusCode.ToString());

                                        NacLogger.Log("ser_naerr", nacParams);
                                    }

                                    Stream respStream = webexception.Response.GetResponseStream();
                                    StreamReader reader = new StreamReader(respStream);
                                    string responseBody = reader.ReadToEnd();

                                    DateTime dt = new DateTime();

                                    if (response != null)
                                    {
                                        if (response.Headers["Date"] != null)
                                        {
                                            DateTime.TryParse(response.Headers["Date"], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out dt);
                                        }
                                    }

                                    // An empty body together with UnknownError and an empty
                                    // response URI is not reported. Instead, a HEAD request
                                    // without redirects replaces Request and is re-run through
                                    // Execute on the UI thread, and its reply goes to the
                                    // server-time branch.
                                    if (string.IsNullOrEmpty(responseBody) && webexception.Status == WebExceptionStatus.UnknownError && string.IsNullOrEmpty(webexception.Response.ResponseUri.ToString()))
                                    {
                                        this.Request = WebRequest.CreateHttp(ClientConfig.ServerAddress("http://account.example"));
                                        this.Request.AllowAutoRedirect = false;
                                        this.Request.Method = "HEAD";
                                        this._requestForServerTime = true;
                                        Deployment.Current.Dispatcher.BeginInvoke(() => this.Execute());
                                    }
                                    else
                                    {
                                        this.OnResponseComplete(new HttpResponseCompleteEventArgs(ar, responseBody, webexception, dt));
                                    }
                                }
                            }
                            else
                            {
                                // Without a response object, the WebException is reported with an
                                // empty body and no server time.
                                this.OnResponseComplete(new HttpResponseCompleteEventArgs(ar, string.Empty, webexception, new DateTime()));
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any other exception is logged, sent as a system error event and
                            // reported with an empty body.
                            NacLogger.Log("ser_naerrgen", null);

                            NoaUtility.SendSystemErrorNacEvent(ex);

                            DateTime dt = new DateTime();

                            if (response != null)
                            {
                                if (response.Headers["Date"] != null)
                                {
                                    DateTime.TryParse(response.Headers["Date"], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out dt);
                                }
                            }

                            this.OnResponseComplete(new HttpResponseCompleteEventArgs(ar, string.Empty, ex, dt));
                        }
                    }
                }
                else
                {
                    if (httpManager != null)
                    {
                        try
                        {
                            // Reply to the HEAD request; only its Date header is used.
                            HttpWebResponse response = (HttpWebResponse)httpManager.Request.EndGetResponse(ar);
                            if (response != null)
                            {
                                Stream receiveStream = response.GetResponseStream();
                                using (StreamReader reader = new StreamReader(receiveStream))
                                {
                                    DateTime dt = new DateTime();

                                    if (response.Headers["Date"] != null)
                                    {
                                        DateTime.TryParse(response.Headers["Date"], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out dt);
                                    }

                                    // A difference of more than 10 minutes reports
                                    // DeviceTimeOutOfSyncException; e.g. a device at 12:00 and a
                                    // server at 12:15 qualifies. A missing or unparsable Date
                                    // leaves dt at year 1, which also exceeds the limit. Otherwise
                                    // a plain Exception still marks the original request as
                                    // failed.
                                    if (Math.Abs(DateTime.UtcNow.Ticks - dt.ToUniversalTime().Ticks) > new TimeSpan(0, 10, 0).Ticks)
                                    {
                                        var nacParams = new Dictionary<string, string>();
                                        nacParams.Add("ser_naerrssl_errssl", response.StatusCode.ToString());

                                        NacLogger.Log("ser_naerrssl", nacParams);
                                        this.OnResponseComplete(new HttpResponseCompleteEventArgs(ar, string.Empty, new DeviceTimeOutOfSyncException(), new DateTime()));
                                    }
                                    else
                                    {
                                        this.OnResponseComplete(new HttpResponseCompleteEventArgs(ar, string.Empty, new Exception(), new DateTime()));
                                    }
                                }
                            }
                            else
                            {
                                this.OnResponseComplete(new HttpResponseCompleteEventArgs(ar, string.Empty, new NetworkUnAvailableException(), new DateTime()));
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception while reading the HEAD reply is sent as a system error
                            // and reported as network unavailable.
                            NoaUtility.SendSystemErrorNacEvent(ex);

                            this.OnResponseComplete(new HttpResponseCompleteEventArgs(ar, string.Empty, new NetworkUnAvailableException(), new DateTime()));
                        }
                    }
                }
            }
            else
            {

                this.OnResponseComplete(new HttpResponseCompleteEventArgs(ar, string.Empty, new NetworkUnAvailableException(), new DateTime()));
            }
        }

        /// <summary>
        /// Returns now plus max-age, e.g. "max-age=300" gives UtcNow + 5 minutes, and now when
        /// there is no max-age. Only the max-age value is parsed, so other directives around it,
        /// as in "max-age=300, private", are skipped.
        /// </summary>
        private DateTime ExpiryTime(HttpWebResponse response)
        {
            // For "max-age=300, private", the substring starting at max-age splits on "=" or ","
            // into "max-age", "300" and " private", so index 1 gives 300 seconds. A non-numeric
            // value makes int.Parse throw, and BeginResponse's general catch reports that as an
            // error.
            DateTime dt = DateTime.UtcNow;
            string value = response.Headers["Cache-Control"];
            if (value != null)
            {
                if (value.Contains("max-age"))
                {
                    string[] cacheSplit = Regex.Split(value.Substring(value.IndexOf("max-age")), "[=,]");
                    dt = dt.Add(new TimeSpan(0, 0, int.Parse(cacheSplit[1].Trim())));
                }
            }
            return dt;
        }
        #endregion
    }
}

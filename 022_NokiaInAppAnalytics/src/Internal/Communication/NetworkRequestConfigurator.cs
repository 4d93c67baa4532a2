/*
 * Fetches over-the-air configuration for one client with a single HTTP GET and applies the reply
 * to shared client state. Run holds the client data lock while it checks the request flags, builds
 * the query URL from the analytics envelope, creates the request and marks it as initiated. It
 * then starts the asynchronous download after releasing the lock. HandleConfigResponse runs when
 * the reply arrives. Under the same lock it reads the body, updates the config and queues an
 * anonymous-mode notice if the combined anonymity flipped, then marks the request complete in a
 * finally block. After the lock it logs any communication metric and reports Completed or Aborted.
 */
using System;
using System.Net;
using System.Text;

using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Data.Client;
using Nokia.InAppAnalytics.Internal.Requests;
using Nokia.InAppAnalytics.Internal.Metrics;

namespace Nokia.InAppAnalytics.Internal.Communication
{
    internal class NetworkRequestConfigurator : NetworkRequest
    {
        #region Enumerations
        public enum ConfigurationServerReleaseType
        {
            Production,
            Staging
        }
        #endregion

        #region Member Fields
        // The request
        private WebAnalyticsDownload configurationRequest;

        // We need to keep track of the server type, since there's a static way for it to be set via
        // the API.  Using a static variable is the simplest way to handle this
        private static ConfigurationServerReleaseType TheServerType = ConfigurationServerReleaseType.Production;
        #endregion

        #region Constructor
        public NetworkRequestConfigurator(Analytics analytics)
            : base(analytics)
        {
        }
        #endregion

        #region Send Data
        /// <summary>
        /// Starting is reported first. When the guard skips the request, Aborted is reported here;
        /// otherwise HandleConfigResponse reports the outcome once the download finishes.
        /// </summary>
        public override void Run()
        {
            LoggingManager.InfoEntry(LogCategory.OTAConfig);
            ReportEvent(Event.Starting);

            bool aborted = false;
            Uri requestUrl = null;
            ClientData clientData = analytics.Data.ClientSpecificData;
            lock (clientData.Lock)
            {
                LoggingManager.Info(LogCategory.OTAConfig, "ccsRequestInProgress: {0}, ccsRequestMadeInThisSession: {1}", clientData.OverTheAirConfig.IsConfigRequestInProgress, clientData.OverTheAirConfig.HasOTAConfigBeenRequestedInThisSession);
                ClientDataOverTheAirConfig overTheAirConfig = clientData.OverTheAirConfig;
                // The request is skipped when either flag is set, so a second Run in the same
                // session aborts even after the first request has finished.
                aborted = overTheAirConfig.IsConfigRequestInProgress || overTheAirConfig.HasOTAConfigBeenRequestedInThisSession;
                if (aborted)
                {
                    LoggingManager.Warn("CCS request already in progress or one has been made in this session.");
                }
                else
                {
                    // Build the request URL
                    JSONAnalyticsEnvelope envelope = analytics.Data.ClientSpecificData.EventContainer.Json.Envelope;
                    // The URL and the request object are created before the initiated mark and
                    // inside the lock, so configurationRequest is always set whenever aborted is
                    // false.
                    requestUrl = BuildConfigurationRequestURL(envelope);

                    // Update the configuration download progress
                    InitiateConfigRequest(requestUrl);
                    // The state change is made while the guard's lock is still held, so another
                    // thread cannot pass the same check between the test and this update.
                    clientData.OverTheAirConfig.HandleOTAConfigRequestInitiated();
                }
            }

            // If we were't able to build the request URL, abort.
            if (aborted)
            {
                LoggingManager.Warn("Didn't manage to get a valid CCS request URL");
                ReportEvent(Event.Aborted);
            }
            else
            {
                // Fire off the request
                configurationRequest.BeginGetResponse(HandleConfigResponse);
            }

            LoggingManager.InfoExit(LogCategory.OTAConfig);
        }
        #endregion

        #region Static Properties for Settings
        /// <summary>
        /// Static, so one setting covers every instance. It is read only while a URL is built, and
        /// it has no effect whenever Analytics.ConfigurationServiceUri is non-null.
        /// </summary>
        public static ConfigurationServerReleaseType ServerReleaseType
        {
            get { return TheServerType; }
            set { TheServerType = value; }
        }
        #endregion

        #region Member Functions
        /// <summary>
        /// For a configured service URI, GetLeftPart(UriPartial.Authority) keeps only the scheme,
        /// host and port, so any path or query on it is dropped before the fixed path is added.
        /// </summary>
        private static Uri BuildConfigurationRequestURL(JSONAnalyticsEnvelope envelope)
        {
            StringBuilder urlBuilder = new StringBuilder();

            // Base URL - the configured service address where one is set, else by server type
            if (Analytics.ConfigurationServiceUri != null)
            {
                urlBuilder.Append(Analytics.ConfigurationServiceUri.GetLeftPart(UriPartial.Authority));
            }
            else switch (TheServerType)
            {
                case ConfigurationServerReleaseType.Production:
                default:
                    urlBuilder.Append("https://analytics-config.example");
                    break;
                case ConfigurationServerReleaseType.Staging:
                    urlBuilder.Append("http://analytics-config-staging.example");
                    break;
            }
            
            // Every parameter value is passed through Uri.EscapeDataString so reserved characters
            // cannot split the query; for example a device type "A&B" is sent as "A%26B".
            urlBuilder.Append("/nac/analyticsEnabler?");

            // Request content - fundamental
            urlBuilder.AppendFormat("protocolVersion={0}&device={1}&appName={2}&appVersion={3}&appType={4}&nacVersion={5}&platformType={6}&platformVersion={7}",
                /* protocolVersion */    Uri.EscapeDataString(Constants.ConfigServiceConstants.CCS_PROTOCOL_VERSION.ToString()), // this is always 2 for this revision
                /* device */             Uri.EscapeDataString(envelope.CommonFields.DeviceType),
                /* appName */            Uri.EscapeDataString(envelope.Header.ApplicationKey),
                /* appVersion */         Uri.EscapeDataString(envelope.CommonFields.ClientVersion),
                /* appType */            Uri.EscapeDataString("nokia"), // this is always nokia
                /* nacVersion */         Uri.EscapeDataString(envelope.CommonFields.ApiVersion),
                /* platformType */       Uri.EscapeDataString(envelope.CommonFields.PlatformName),
                /* platformVersion */    Uri.EscapeDataString(envelope.CommonFields.PlatformVersion));

            // Request content - Home MCC and MNC
            bool hasHomeMCC = !string.IsNullOrEmpty(envelope.CommonFields.HomeMCC);
            bool hasHomeMNC = !string.IsNullOrEmpty(envelope.CommonFields.HomeMNC);
            // mcc and mnc are sent only as a pair; if either one is null or empty, both are left
            // out.
            if (hasHomeMCC && hasHomeMNC)
            {
                urlBuilder.AppendFormat("&mcc={0}&mnc={1}",
                    /* mcc */            Uri.EscapeDataString(envelope.CommonFields.HomeMCC),
                    /* mnc */            Uri.EscapeDataString(envelope.CommonFields.HomeMNC));
            }  

            // Create and return the URI
            string urlString = urlBuilder.ToString();
            // new Uri throws UriFormatException when the built string is not a valid absolute URI.
            return new Uri(urlString);
        }

        /// <summary>
        /// Only creates the GET request and wraps it; nothing goes over the network until Run calls
        /// BeginGetResponse.
        /// </summary>
        private void InitiateConfigRequest(Uri requestUrl)
        {
            LoggingManager.InfoEntry(LogCategory.OTAConfig, "OTA request uri: {0}", requestUrl);

            HttpWebRequest request = WebRequest.Create(requestUrl) as HttpWebRequest;
            request.Method = "GET";

            // Build the Config request from the input parameters
            this.configurationRequest = new WebAnalyticsDownload(request);
            
            LoggingManager.InfoExit(LogCategory.WebRequests, "OTA request uri: {0}", requestUrl);
        }

        /// <summary>
        /// Callback for BeginGetResponse, which gets its WebAnalyticsDownload back as AsyncState.
        /// The results are gathered into locals under the lock and acted on after the lock is
        /// released, so metric logging and event reporting run without holding the client lock.
        /// </summary>
        private void HandleConfigResponse(IAsyncResult asyncResult)
        {
            LoggingManager.InfoEntry(LogCategory.OTAConfig);

            bool attemptUpload = false;
            bool handled = false;
            string responseString = null;
            HttpStatusCode? statusCode = default(HttpStatusCode?);
            WebAnalyticsDownload analyticsRequest = null;
            MetricEvent metricError = null;
            ClientData clientData = analytics.Data.ClientSpecificData;
            lock (clientData.Lock)
            {
                LoggingManager.Info(LogCategory.OTAConfig, "Handling OTA config response for client: {0}", clientData.Info);

                try
                {
                    analyticsRequest = (WebAnalyticsDownload)asyncResult.AsyncState;
                    // A null state is replaced by an empty download before throwing, so the catch
                    // block can still read StartTimeUtc when it builds the metric.
                    if (analyticsRequest == null)
                    {
                        analyticsRequest = new WebAnalyticsDownload(null);
                        throw new Exception("null analyticsRequest");
                    }

                    responseString = analyticsRequest.ReadAllData(asyncResult, out statusCode);
                    // A null or empty body counts as a failure: a communication metric keyed by
                    // the status code is prepared and handled stays false.
                    if (!string.IsNullOrEmpty(responseString))
                    {
                        LoggingManager.Info(LogCategory.OTAConfig, "Got HTTP response - status code is: {0}", statusCode);
                        LoggingManager.Info(LogCategory.OTAConfig, "OTA config response: {0}", responseString);

                        // Send an event to indicate anonymous mode ON/OFF if it has just been changed by the config
                        bool wasPriorToConfigUpdateAnonymous = clientData.AnonymousSettings.IsAnonymous;
                        // Anonymity is read before and after applying the reply because
                        // IsAnonymous combines the API setting with the over-the-air one, so only
                        // a change in the combined value queues the notice.
                        clientData.OverTheAirConfig.UpdateConfigurationFromServerResponse(responseString);
                        if (wasPriorToConfigUpdateAnonymous != clientData.AnonymousSettings.IsAnonymous)
                        {
                            analytics.QueueAnonymousModeChangedByOTAConfig();
                        }

                        // OTA config is valid - so wall past the sending of events
                        handled = true;

                        // When the new config enables the kill switch, handled is still true but
                        // uploading is blocked, so Aborted is reported instead of Completed.
                        attemptUpload = (!clientData.OverTheAirConfig.IsKillSwitchEnabled);
                    }
                    else
                    {
                        metricError = MetricUtils.PrepareCommunicationMetric(statusCode.ToString(), analyticsRequest.StartTimeUtc);
                        LoggingManager.Warn("Unable to access HTTP response - error: {0}", statusCode);
                    }
                }
                catch (Exception e)
                {
                    metricError = MetricUtils.PrepareCommunicationMetric(statusCode.ToString(), analyticsRequest.StartTimeUtc);
                    LoggingManager.Critical("HTTP response error - status code: {0}", statusCode);
                    LoggingManager.Exception(e);
                }
                finally
                {
                    LoggingManager.Info(LogCategory.OTAConfig, "Clearing CCS request in progress for client: {0}", clientData.Info.ClientKey);
                    // Placed in finally so the request is marked complete on success, failure and
                    // exception alike. handled tells the config state whether the reply was
                    // applied.
                    clientData.OverTheAirConfig.HandleOTAConfigRequestComplete(handled);
                }
            }
            
            // Aborted is the default, so every case except handled-and-allowed reports Aborted
            // through the finally block, including an exception from metric logging. For example,
            // handled with the kill switch on gives Aborted, while handled with it off gives
            // Completed.
            Event reportEvent = Event.Aborted;
            try
            {
                analytics.MetricsProxy.Log(metricError);

                // If the response was handled and uploading is allowed, we report completion so that the
                // events that have been saved while we wait for the OTA config can be sent up.
                if (handled)
                {
                    if (attemptUpload)
                    {
                        LoggingManager.Info(LogCategory.OTAConfig, "Initiating data send after OTA config change for client key: {0}", analytics.Data.ClientSpecificData.Info.ClientKey);
                        reportEvent = Event.Completed;
                    }
                }
            }
            finally
            {
                ReportEvent(reportEvent);
            }

            LoggingManager.InfoExit(LogCategory.WebRequests, "response handled ok: {0}, attemptSend: {1}, statusCode: {2}, client: {3}", handled, attemptUpload, statusCode, analytics.Data.ClientSpecificData.Info.Clone());
        }
        #endregion
    }
}

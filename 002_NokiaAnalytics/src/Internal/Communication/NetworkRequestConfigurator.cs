/*
 * Fetches over-the-air configuration for the client as one asynchronous network request. Begin
 * checks and marks the request state under the client data lock, so only one configuration fetch
 * runs per session. It builds the query URL from the event envelope's header and common fields,
 * and starts the HTTP GET outside the lock. HandleConfigResponse applies a non-empty response
 * body, updates anonymous mode and the kill switch state, always marks the request complete, and
 * then reports Completed or Aborted after the locks are released. Cancel sets a flag that makes a
 * late callback return at once, and resets the shared in-progress flags.
 */
using System;
using System.Text;
using System.Net;

using Nokia.Analytics.Internal.Data.Client;
using Nokia.Analytics.Internal.Metrics;
using Nokia.Analytics.Internal.Requests;
using Nokia.Analytics.Internal.Exceptions;


namespace Nokia.Analytics.Internal.Communication
{
    internal class NetworkRequestConfigurator : NetworkRequest
    {
        /// <summary>
        /// Selects the built-in configuration host used when
        /// AnalyticsHandle.ConfigurationServiceUri is null.
        /// </summary>
        public enum ConfigurationServerReleaseType
        {
            Production,
            Staging
        }

        
        /// <summary>
        /// Kept in a field so Cancel can abort the request still in flight.
        /// </summary>
        private WebAnalyticsDownload configurationRequest;
        private bool isCancelled;

        /// <summary>
        /// This is static, so one setting applies to every configurator. It defaults to Production,
        /// the first enum member.
        /// </summary>
        private static ConfigurationServerReleaseType TheServerType;


        #region Constructors

        public NetworkRequestConfigurator(AnalyticsHandle analytics)
            : base(analytics)
        {
            this.isCancelled = false;
        }

        /// <param name="data"></param>
        /// <remarks>
        /// This is the alternative constructor.  It only exists to help support functional testing,
        /// allowing it to directly pick up from where it was and poke the class methods directly.
        /// It should not be expected to actually work in normal runtime scenarios.
        /// </remarks>
        public NetworkRequestConfigurator(ClientData data) : base(data)
        { }

        #endregion Constructors


        public override void Begin()
        {
            // Starting is reported before the duplicate check, so an aborted attempt reports
            // Starting and then Aborted.
            ReportEvent(Event.Starting, null);

            bool abortDueToRequestAlreadyInProgress = false;
            Uri fullConfigRequestUrl = null;

            ClientData data = ClientData;

            lock (data.Lock)
            {
                this.isCancelled = false;

                ClientDataOverTheAirConfig overTheAirConfig = data.OverTheAirConfig;

                // An attempt is skipped both while a fetch is running and once a fetch has been
                // requested in this session, so at most one request is made per session.
                abortDueToRequestAlreadyInProgress = overTheAirConfig.IsConfigRequestInProgress || overTheAirConfig.HasOTAConfigBeenRequestedInThisSession;

                if (!abortDueToRequestAlreadyInProgress)
                {
                    JSONAnalyticsEnvelope envelope = data.EventContainer.Json.Envelope;
                    fullConfigRequestUrl = BuildConfigurationRequestURL(envelope);

                    // The request object is created and the fetch is marked as initiated while the
                    // lock is held, so a second concurrent Begin sees the flag and aborts.
                    InitiateConfigRequest(fullConfigRequestUrl);

                    data.OverTheAirConfig.HandleOTAConfigRequestInitiated();
                }
            }


            if (abortDueToRequestAlreadyInProgress)
            {
                ReportEvent(Event.Aborted, null);
                return;
            }

            // The response wait starts outside the lock, so the callback can take data.Lock
            // without the lock being held across the network call.
            this.configurationRequest.BeginGetResponse(this.HandleConfigResponse);
        }

        public override void Cancel()
        {
            ClientData data = ClientData;

            lock (data.Lock)
            {
                // Setting this first makes any pending HandleConfigResponse return at once,
                // without applying data or reporting an event.
                this.isCancelled = true;

                if (this.configurationRequest != null)
                    this.configurationRequest.AbortIfActive();

                // The request is recorded as failed and the send-in-progress flags are cleared, so
                // other send paths are not left blocked by a cancelled fetch.
                data.OverTheAirConfig.HandleOTAConfigRequestComplete(false);
                data.OverTheAirConfig.HandleAppDeactivated();

                data.Counters.IsSendInProgress = false;
                data.UploadPolicies.IsSendInProgress = false;
            }
        }


        /// <remarks>
        /// This is primarily intended for functional testing.
        /// </remarks>
        public static ConfigurationServerReleaseType ServerReleaseType
        {
            get { return TheServerType; }
            set { TheServerType = value; }
        }


        #region Helper Methods

        private static Uri BuildConfigurationRequestURL(JSONAnalyticsEnvelope envelope)
        {
            StringBuilder sb = new StringBuilder();

            // The configured service address where one is set, else by server type
            if (AnalyticsHandle.ConfigurationServiceUri != null)
            {
                // Only the scheme, host and port of the configured URI are kept; any path or query
                // on it is dropped before the fixed path is added.
                sb.Append(AnalyticsHandle.ConfigurationServiceUri.GetLeftPart(UriPartial.Authority));
            }
            else switch (TheServerType)
            {
                case ConfigurationServerReleaseType.Production:
                    sb.Append("https://config-service.example");
                    break;

                case ConfigurationServerReleaseType.Staging:
                    sb.Append("http://config-staging.example");
                    break;
            }

            // The fixed path and the query string below are used the same way whichever host was
            // chosen.
            sb.Append("/nac/analyticsEnabler?");

            // Each value is escaped as a URI data string. For example, a client version of "1.0
            // beta" becomes "1.0%20beta". The header's ClientKey is sent as appName.
            sb.AppendFormat(
                "protocolVersion={0}&device={1}&appName={2}&appVersion={3}&appType={4}&nacVersion={5}&platformType={6}&platformVersion={7}",
                Uri.EscapeDataString("2"), // We tell the config server what protocol we speak
                Uri.EscapeDataString(envelope.CommonFields.DeviceType),
                Uri.EscapeDataString(envelope.Header.ClientKey),
                Uri.EscapeDataString(envelope.CommonFields.ClientVersion),
                Uri.EscapeDataString("nokia"),
                Uri.EscapeDataString(envelope.CommonFields.ApiVersion),
                Uri.EscapeDataString(envelope.CommonFields.PlatformName),
                Uri.EscapeDataString(envelope.CommonFields.PlatformVersion)
            );

            // The OTA server chooses the format for the response based on which country and network
            // the device is connected to. It uses and the homeMCC and homeMNC for reference. In this case these properties are added as well.
            bool haveMCC = !string.IsNullOrEmpty(envelope.CommonFields.HomeMCC);
            bool haveMNC = !string.IsNullOrEmpty(envelope.CommonFields.HomeMNC);

            //if we have mcc then we need mnc to support the parameter otherwise we skip them both
            if (haveMCC && haveMNC)
            {
                // Both values must be non-empty. For example, a non-empty MCC with an empty MNC
                // adds neither parameter.
                sb.AppendFormat(
                        "&mcc={0}&mnc={1}",
                        Uri.EscapeDataString(envelope.CommonFields.HomeMCC),
                        Uri.EscapeDataString(envelope.CommonFields.HomeMNC)
                );
            }

            string uriString = sb.ToString();
            return new Uri(uriString);
        }

        private void InitiateConfigRequest(Uri requestUrl)
        {
            HttpWebRequest request = WebRequest.Create(requestUrl) as HttpWebRequest;
            request.Method = "GET";

            // This wraps the request and replaces any earlier download stored in the field.
            this.configurationRequest = new WebAnalyticsDownload(request);
        }

        private void HandleConfigResponse(IAsyncResult asyncResult)
        {
            // A cancelled request exits without calling HandleOTAConfigRequestComplete or
            // ReportEvent, because Cancel has already done that bookkeeping.
            if (this.isCancelled)
                return;

            bool succeededAndUpdatedData = false;
            bool atLeastOtaRequestSucceeded = false;
            // This starts with no value; if reading fails before a status code is set, the metric
            // below records an empty status string.
            HttpStatusCode? statusCode = new HttpStatusCode?();
            WebAnalyticsDownload analyticsRequest = null;
            MetricEvent networkMetric = null;
            ClientData data = ClientData;

            try
            {
                // The download object is expected as the async state, not the configurator.
                analyticsRequest = (WebAnalyticsDownload)asyncResult.AsyncState;

                if (analyticsRequest == null)
                {
                    analyticsRequest = new WebAnalyticsDownload(null);
                    throw new Exception("null analyticsRequest");
                }

                string jsonStr = analyticsRequest.ReadAllData(asyncResult, out statusCode);

                // An empty or null body is treated as a failure and only produces a communication
                // metric.
                if (!string.IsNullOrEmpty(jsonStr))
                {
                    lock (data.Lock)
                    {
                        // Anonymous mode is captured before and after the update, so the client is
                        // notified only when the new configuration changes it.
                        bool wasAnonymous = data.AnonymousSettings.IsAnonymous;

                        data.OverTheAirConfig.UpdateConfigurationFromServerResponse(jsonStr);

                        bool isAnonymous = data.AnonymousSettings.IsAnonymous;

                        if ((wasAnonymous != isAnonymous) && this.Analytics != null)
                            this.Analytics.QueueAnonymousModeChangedByOTAConfig();

                        atLeastOtaRequestSucceeded = true;

                        // A response that turns the kill switch on still counts as a successful
                        // request, but it leads to Aborted rather than Completed.
                        succeededAndUpdatedData = !data.OverTheAirConfig.IsKillSwitchEnabled;
                    }
                }
                else
                    networkMetric = MetricUtils.PrepareCommunicationMetric(statusCode.ToString(), analyticsRequest.StartTimeUtc);
            }
            catch (Exception)
            {
                // Any exception is absorbed here. It becomes a communication metric, and
                // completion and reporting still run below.
                networkMetric = MetricUtils.PrepareCommunicationMetric(statusCode.ToString(), analyticsRequest.StartTimeUtc);
            }
            finally
            {
                lock (data.Lock)
                {
                    // This runs in every case that reaches the try block, so the in-progress state
                    // is always cleared with the real success flag.
                    data.OverTheAirConfig.HandleOTAConfigRequestComplete(atLeastOtaRequestSucceeded);
                }
            }


            // NOTE: It is very important for this code to run after the locks are released.
            Event eventToReport = Event.Aborted; // Whether we succeeded or not, we'll release the upload-blocker

            try
            {
                // On success networkMetric stays null and is passed to Log as is.
                if (this.Analytics != null) 
                    this.Analytics.MetricsProxy.Log(networkMetric);
  
                // Completed needs both a non-empty response and the kill switch off. For example,
                // a response with the kill switch on reports Aborted.
                if (atLeastOtaRequestSucceeded)
                {
                    if (succeededAndUpdatedData)
                        eventToReport = Event.Completed;
                }
            }
            finally
            {
                // Reporting from finally ensures an event is sent even if metric logging throws.
                ReportEvent(eventToReport, null);
            }
        }
        #endregion Helper Methods
    }
}

/*
 * Turns one finished upload attempt into a result. The result comes either from an exception
 * raised before any response, or from ending the asynchronous web response while catching web
 * errors. From the stored status code and error text it derives success, whether the cached upload
 * files should be purged, an optional communication metric, and the upload's JSON envelope.
 * PurgeIfNeeded acts on the CacheResponse decision and deletes the upload's cached files when it
 * says Purge.
 */
using System;
using System.Net;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Metrics;
using Nokia.InAppAnalytics.Internal.Requests;

namespace Nokia.InAppAnalytics.Internal.Communication
{
    internal class NetworkResult
    {
        #region Inner Classes and Enumerations

        public enum CacheResponseType
        {
            Retain,
            Purge
        }

        #endregion

        /// <summary>
        /// Null when no HTTP status was obtained. StatusCode reads that case as BadRequest, while
        /// CacheResponse reads it as ServiceUnavailable.
        /// </summary>
        private readonly HttpStatusCode? statusCodeOrNull;

        /// <summary>
        /// Empty means no error occurred; otherwise it holds the exception text or the web
        /// exception status name.
        /// </summary>
        private readonly string errorMessageText;

        private readonly DateTime requestTime;

        private readonly WebAnalyticsUpload upload;

        /// <summary>
        /// The upload is not stored here, so PurgeIfNeeded deletes nothing and JSONEnvelope returns
        /// null; the status code stays null.
        /// </summary>
        public NetworkResult(WebAnalyticsUpload upload, Exception exception)
        {
            LoggingManager.InfoEntry(LogCategory.WebOperations, "webReqId: 0x{0:x8}, exception: {1}",
                                     upload.GetHashCode(), exception);

            this.upload = null;
            requestTime = upload.StartTimeUtc;
            // Non-empty text makes WasSuccessful false.
            errorMessageText = exception.ToString();

            LoggingManager.InfoExit(LogCategory.WebOperations, "webReqId: 0x{0:x8}, exception: {1}",
                                    upload.GetHashCode(), exception);
        }

        public NetworkResult(WebAnalyticsUpload upload, IAsyncResult asyncResult)
        {
            LoggingManager.InfoEntry(LogCategory.WebOperations, "webReqId: 0x{0:x8}", upload.GetHashCode());

            this.upload = upload;
            requestTime = upload.StartTimeUtc;
            errorMessageText = string.Empty;

            // Only WebException is caught; any other exception from EndGetResponse propagates out
            // of the constructor.
            try
            {
                // A non-OK code returned without an exception still counts as a failure, because
                // WasSuccessful requires OK.
                upload.EndGetResponse(asyncResult, out statusCodeOrNull);
            }
            catch (WebException exception)
            {
                LoggingManager.Exception(exception);
                var status = exception.Status;
                // Records the status name, e.g. "ProtocolError" for an HTTP error reply or
                // "Timeout" with no reply; either makes the result a failure.
                errorMessageText = status.ToString();

                // An HTTP error reply carries the response. A 404, for example, sets the code to
                // NotFound, which CacheResponse retains; with no response the code stays null.
                var response = exception.Response as HttpWebResponse;
                if (response != null)
                {
                    statusCodeOrNull = response.StatusCode;
                }
                else
                {
                    LoggingManager.Info(LogCategory.WebOperations,
                                        "webReqId: 0x{0:x8} - unable to get HTTP status code after web exception!: {1}",
                                        upload.GetHashCode(), exception);
                }
            }

            LoggingManager.InfoExit(LogCategory.WebOperations, "webReqId: 0x{0:x8}", upload.GetHashCode());
        }

        public void PurgeIfNeeded()
        {
            // A result without an upload logs the id as 0x00000000.
            var idString = string.Format("0x{0:x8}", upload != null ? upload.GetHashCode() : 0);
            LoggingManager.InfoEntry(LogCategory.WebOperations, "webReqId: {0}", idString);

            var cacheOp = CacheResponse;
            LoggingManager.Info(LogCategory.WebOperations, "webReqId: {0}, cacheOp: {1}", idString, cacheOp);

            // Purging needs both a Purge decision and a stored upload.
            if ((cacheOp == CacheResponseType.Purge) && (upload != null))
            {
                upload.PurgeCachedFiles();
            }

            LoggingManager.InfoExit(LogCategory.WebOperations, "webReqId: {0:x8}", idString);
        }

        public bool WasSuccessful
        {
            get
            {
                // Success needs both empty error text and status OK. Empty text with a null code
                // gives StatusCode BadRequest, and so the result is false.
                var isSuccess = string.IsNullOrEmpty(errorMessageText);
                if (isSuccess)
                {
                    isSuccess = StatusCode == HttpStatusCode.OK;
                }

                return isSuccess;
            }
        }

        public bool WasErrorAndNotBadRequest
        {
            get
            {
                var wasError = false;

                if (!WasSuccessful)
                {
                    // StatusCode maps a missing code to BadRequest, so a failure with no HTTP
                    // reply gives false here, as does a real 400.
                    wasError = StatusCode != HttpStatusCode.BadRequest;
                }

                return wasError;
            }
        }

        public CacheResponseType CacheResponse
        {
            get
            {
                var response = CacheResponseType.Retain;

                // Accepted uploads are purged. Failures are retained, except a 400 reply, whose
                // cached files are purged. A 500, for example, falls to the default and is
                // retained.
                if (WasSuccessful)
                {
                    response = CacheResponseType.Purge;
                }
                else
                {
                    // A failure with no status code (no answer from the server) is kept for a
                    // retry, like a timeout.
                    switch (statusCodeOrNull ?? HttpStatusCode.ServiceUnavailable)
                    {
                        case HttpStatusCode.BadRequest:
                            response = CacheResponseType.Purge;
                            break;

                        case HttpStatusCode.NotFound:
                        case HttpStatusCode.RequestTimeout:
                        case HttpStatusCode.ServiceUnavailable:
                        case HttpStatusCode.GatewayTimeout:
                            // keep the file for processing when the request is successful
                            response = CacheResponseType.Retain;
                            break;

                        default:
                            // no other codes generate a purge operation.
                            break;
                    }
                }

                return response;
            }
        }

        public MetricEvent MetricOrNull
        {
            get
            {
                MetricEvent metricEvent = null;
                // Only failures produce a metric; success returns null.
                if (!WasSuccessful)
                {
                    // Uses the HTTP code name when present, e.g. "NotFound", and otherwise the
                    // error text.
                    var errorMessage = ErrorMessage;
                    metricEvent = MetricUtils.PrepareCommunicationMetric(errorMessage, requestTime);
                }

                return metricEvent;
            }
        }

        public HttpStatusCode StatusCode
        {
            get
            {
                // A missing code reads as BadRequest.
                var statusCode = HttpStatusCode.BadRequest;

                if (statusCodeOrNull != null)
                {
                    if (statusCodeOrNull.HasValue)
                    {
                        statusCode = statusCodeOrNull.Value;
                    }
                }

                return statusCode;
            }
        }

        public JSONAnalyticsEnvelope JSONEnvelope
        {
            get
            {
                JSONAnalyticsEnvelope envelope = null;

                // Null when no upload was kept, as with the exception constructor, or when it has
                // no analytics data.
                if (upload != null)
                {
                    if (upload.AnalyticsData != null)
                    {
                        envelope = upload.AnalyticsData.Envelope;
                    }
                }

                return envelope;
            }
        }

        private string ErrorMessage
        {
            get
            {
                var result = errorMessageText;

                if (statusCodeOrNull != null)
                {
                    if (statusCodeOrNull.HasValue)
                    {
                        result = statusCodeOrNull.Value.ToString();
                    }
                }

                return result;
            }
        }

        public override string ToString()
        {
            // Evaluates WasSuccessful and CacheResponse afresh on each call.
            return string.Format("WasSuccess: {0}, CacheResponse: {1}, HttpStatusCode: {2}", WasSuccessful, CacheResponse,
                              StatusCode);
        }
    }
}

using System;
using System.Net;
using System.Collections.Generic;

using Nokia.Analytics.Internal.Logging;
using Nokia.Analytics.Internal.Metrics;
using Nokia.Analytics.Internal.Requests;

namespace Nokia.Analytics.Internal.Communication
{
  /// <summary>
  /// This class wraps up the return from a communication with a WebAnalyticsUpload object.
  /// </summary>
  internal class NetworkResult
  {
    #region Enumerations and Constants

    /// <summary>
    /// The way the analytics data cache should be treated after a web request is processed.
    /// </summary>
    public enum CacheResponseType
    {
      /// <summary>
      /// The cache should be retained as-is, because the entries may be sent to the servers 
      /// successfully in another attempt.
      /// </summary>
      Retain,

      /// <summary>
      /// The cache should be purged of events sent, because the entries will never be sent to 
      /// the servers successfully.
      /// </summary>
      Purge
    }

    #endregion

    #region Fields and Properties
    #region Private Fields

    private readonly HttpStatusCode? statusCodeOrNull = null;
    private readonly string         errorMessageText  = null;
    private readonly DateTime       requestTime;
    private readonly WebAnalyticsUpload upload        = null;

    #endregion
    
    #region Properties

    /// <summary>
    /// Success needs both an empty error text and a status of 200 or 202. A missing status code
    /// counts as 400 here, so a result with no status is never successful.
    /// </summary>
    public bool WasSuccessful
    {
      get
      {
        bool wasSuccessful = string.IsNullOrEmpty(this.errorMessageText);

        if (wasSuccessful)
        {
          wasSuccessful = (this.StatusCode == HttpStatusCode.OK || this.StatusCode == HttpStatusCode.Accepted);
        }

        return (wasSuccessful);
      }
    }

    /// <summary>
    /// True for any failure except a 400, including failures with no status code only when the
    /// fallback is overridden; because StatusCode falls back to 400, a failure with no HTTP status
    /// gives false.
    /// </summary>
    public bool WasErrorAndNotBadRequest
    {
      get
      {
        bool wasErrorAndNotBadRequest = false;
        if (!this.WasSuccessful)
        {
          wasErrorAndNotBadRequest = (this.StatusCode != HttpStatusCode.BadRequest);
        }

        return (wasErrorAndNotBadRequest);
      }
    }

    /// <summary>
    /// Success always purges. A 400 also purges, since resending the same data cannot help. Every
    /// other failure keeps the files for a later attempt.
    /// </summary>
    public CacheResponseType CacheResponse
    {
      get
      {
        CacheResponseType cacheResponse = CacheResponseType.Retain;
        bool needsCacheEmptied = this.WasSuccessful;

        if (needsCacheEmptied)
        {
          cacheResponse = CacheResponseType.Purge;
        }
        else
        {
          // A failure with no HTTP response (no status code) is kept for a retry, like a timeout.
          switch (this.statusCodeOrNull ?? HttpStatusCode.ServiceUnavailable)
          {
            /*
             * HTTP Status code matched, so cache will be purged since the request reached the end of the upload-fetch-process 
             * cycle.
             */
            case HttpStatusCode.BadRequest:                                   // 400
              cacheResponse = CacheResponseType.Purge;
              break;

            /*
             * HTTP Status codes matched, so cache will be retained because we had success or failure we should retry on.
             */
            case HttpStatusCode.OK:                                           // 200
            case HttpStatusCode.Created:                                      // 201
            case HttpStatusCode.Accepted:                                     // 202
            case HttpStatusCode.NotFound:                                     // 404
            case HttpStatusCode.RequestTimeout:                               // 408
            case HttpStatusCode.ServiceUnavailable:                           // 503
            case HttpStatusCode.GatewayTimeout:                               // 504
              cacheResponse = CacheResponseType.Retain;           // Retain the cache in case we need it later!
              break;

            /*
             * Default: The error coded is unknown to the analytics system, so the cache will be retained.
             */
            default:
              cacheResponse = CacheResponseType.Retain;
              break;
          }
        }

        return (cacheResponse);
      }
    }

    /// <summary>
    /// Null on success. On failure the metric carries the status code name when one exists,
    /// otherwise the error text.
    /// </summary>
    public MetricEvent MetricOrNull
    {
      get
      {
        MetricEvent metricOrNull = null;

        if (!this.WasSuccessful)
        {
          string errorMessage   = this.ErrorMessage;

          metricOrNull          = MetricUtils.PrepareCommunicationMetric(errorMessage, this.requestTime);
        }

        return (metricOrNull);
      }
    }

    /// <summary>
    /// Falls back to BadRequest (400) when no status code was recorded, which drives both
    /// WasErrorAndNotBadRequest and the purge decision.
    /// </summary>
    public HttpStatusCode StatusCode
    {
      get
      {
        HttpStatusCode actualStatusCode  = HttpStatusCode.BadRequest;

        if (this.statusCodeOrNull != null && this.statusCodeOrNull.HasValue)
        {
          HttpStatusCode? returnedStatusCode = this.statusCodeOrNull;

          if (returnedStatusCode.HasValue)
          {
            HttpStatusCode? statusCodeOrNull = this.statusCodeOrNull;

            actualStatusCode = statusCodeOrNull.Value;
          }
        }

        return (actualStatusCode);
      }
    }

    /// <summary>
    /// The status code name, for example "NotFound", takes priority over the stored error text
    /// whenever a status code exists.
    /// </summary>
    private string ErrorMessage
    {
      get
      {
        string errorMessage   = this.errorMessageText;

        if (this.statusCodeOrNull != null && this.statusCodeOrNull.HasValue)
        {
          HttpStatusCode? returnedStatusCode = this.statusCodeOrNull;

          if (returnedStatusCode.HasValue)
          {
            HttpStatusCode? statusCodeOrNull = this.statusCodeOrNull;

            errorMessage                     = statusCodeOrNull.Value.ToString();
          }
        }

        return (errorMessage);
      }
    }

    public JSONAnalyticsEnvelope JSONEnvelope
    {
      get
      {
        JSONAnalyticsEnvelope envelope = null;

        if (this.upload != null && this.upload.AnalyticsData != null)
        {
          envelope = this.upload.AnalyticsData.Envelope;
        }

        return (envelope);
      }
    }

    /// <summary>
    /// Never null. An empty list comes back when no upload is held, as in the exception
    /// constructor.
    /// </summary>
    public IList<string> CacheItemList
    {
      get
      {
        IList<string> files = (this.upload != null) ? this.upload.EventDataFiles : new List<string>();

        return (files);
      }
    }

    #endregion
    #endregion
    #region Constructor and Methods
    #region Constructor


    /// <summary>
    /// Constructor for an exception (client-side failure of some type) wrapping up a network result.
    /// </summary>
    /// <param name="upload">Instance of the WebAnalyticsUpload object that failed.</param>
    /// <param name="exception">Exception raised by the failure.</param>
    public NetworkResult(WebAnalyticsUpload upload, Exception exception)
    {
      // The upload is not kept, so PurgeIfNeeded deletes nothing and CacheItemList is empty for
      // this result, even though the missing status code maps to a purge response.
      this.upload         = null;
      this.requestTime    = upload.StartTimeUtc;
      this.statusCodeOrNull = null;
      this.errorMessageText = exception.ToString();
    }

    /// <summary>
    /// Constructor for an asynchronous communication with a WebAnalyticsUpload object.
    /// </summary>
    /// <param name="upload">Instance of the WebAnalyticsUpload object being finished.</param>
    /// <param name="asyncResult">Asynchronous result, as given by the Web Request object.</param>
    public NetworkResult(WebAnalyticsUpload upload, IAsyncResult asyncResult)
    {
      this.upload                = upload;
      this.requestTime           = upload.StartTimeUtc;
      // Starts empty so a clean response counts as successful. Only the catch blocks below fill it
      // in.
      this.errorMessageText      = string.Empty;

      try
      {
        // The status code is written straight into the readonly field through the out parameter,
        // which is allowed only inside a constructor.
        upload.EndGetResponse(asyncResult, out this.statusCodeOrNull);
      }
      catch (WebException wex)
      {
        WebExceptionStatus statusCode = wex.Status;

        // The transport status name, such as "Timeout", becomes the error text even when an HTTP
        // response is also present.
        this.errorMessageText = statusCode.ToString();

        HttpWebResponse webResponse = wex.Response as HttpWebResponse;

        if (webResponse != null)
        {
          // The HTTP status is recorded when the server did answer, so CacheResponse can classify
          // error statuses like 404 or 503.
          this.statusCodeOrNull = webResponse.StatusCode;
        }
      }
      catch (Exception ex)
      {
        // If both messages are empty the error text stays empty and the result reads as successful
        // whenever the status check passes.
        bool exceptionHasMessage = !string.IsNullOrEmpty(ex.Message);

        if (exceptionHasMessage)
        {
          this.errorMessageText = ex.Message;
        }
        else if (ex.InnerException != null)
        {
          this.errorMessageText = ex.InnerException.Message;
        }
      }
    }
    #endregion

    /// <summary>
    /// Identifies and takes care of any cache entries for analytics data that should be purged 
    /// as a result of the web communication processed before this method is called.
    /// </summary>
    public void PurgeIfNeeded()
    {
      // This message generation is for logging purposes
      #pragma warning disable 0168 // Keep the message generation mechanism around, even when not used so that we don't have to re-create for the next logging problem
      string requestHash = string.Format("0x{0:x8}", (this.upload != null) ? this.upload.GetHashCode() : 0);
      #pragma warning restore 0168

      // Reads CacheResponse once, so the purge decision and its status fallback live in a single
      // place.
      CacheResponseType cacheResponse = CacheResponseType.Retain;

      cacheResponse = this.CacheResponse;

      if (cacheResponse == CacheResponseType.Purge)
      {
        if (this.upload != null)
        {
          this.upload.PurgeCachedFiles();
        }
      }
    }

    #endregion
  }
}

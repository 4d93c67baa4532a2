using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net; // HttpStatusCode
using Nokia.InAppAnalytics.Internal.Logging;

namespace Nokia.InAppAnalytics
{
  /// <summary>
  /// Use to access information relating to sending analytics.
  /// </summary>
  public class AnalyticsSendStatusArgs : EventArgs
  {
    /// <summary>
    /// Fallback status used when no session identifiers are recorded; once it leaves Success it
    /// stays at that first failure.
    /// </summary>
    private SendingStatus overallStatusWhenNoSessionIdentifiers;
    private readonly Dictionary<string, SessionInfo> uploadedSessionIdentifiers = new Dictionary<string, SessionInfo>();

    /// <summary>
    /// Construct a AnalyticsSendStatusArgs instance,
    /// it will contain no session identifiers nor events.
    /// </summary>
    internal AnalyticsSendStatusArgs()
      : this(SendingStatus.Success)
    {
    }

    internal AnalyticsSendStatusArgs(SendingStatus overallSendingStatus)
    {
      LoggingManager.InfoEntry(LogCategory.WebOperations);
      this.OverallStatus = overallSendingStatus;
      LoggingManager.InfoExit(LogCategory.WebOperations);
    }

    /// <summary>
    /// Whether analytics since the last sending of analytics was sent
    /// successfully or not.
    /// </summary>
    public SendingStatus OverallStatus
    {
      get
      {
        // The first session whose status is not Success decides the result; with no sessions, or
        // all succeeded, the fallback is returned.
        SendingStatus status = overallStatusWhenNoSessionIdentifiers;
        foreach (SessionInfo s in this.uploadedSessionIdentifiers.Values)
        {
          if (SendingStatus.Success != s.Status)
          {
            status = s.Status;
            break;
          }
        }
        return status;
      }

      private set
      {
        // Only a change away from Success is stored, so the first failure is kept and later values
        // are dropped.
        if (this.overallStatusWhenNoSessionIdentifiers != value
          && SendingStatus.Success == this.overallStatusWhenNoSessionIdentifiers)
        {
          this.overallStatusWhenNoSessionIdentifiers = value;
        }
      }
    }

    /// <summary>
    /// Details about the sending status of each session analytics data
    /// contained within.
    /// </summary>
    public ReadOnlyCollection<SessionInfo> UploadedSessionIdentifiers
    {
      get
      {
        // Copied into a new list so callers get a snapshot that later updates do not change.
        return new ReadOnlyCollection<SessionInfo>(
          new List<SessionInfo>(this.uploadedSessionIdentifiers.Values));
      }
    }

    /// <summary>
    /// Update the sending status with the values in the result.
    /// </summary>
    internal void UpdateSendingStatuses(Internal.Communication.NetworkResult result)
    {
      LoggingManager.InfoEntry(LogCategory.WebOperations);
      bool foundInfo = false;
      // Every event in this result gets the same status, because it comes from one HTTP response.
      SendingStatus newStatus = MapToSendingStatus(result.StatusCode);

      if (null != result.JSONEnvelope)
      {
        if (result.JSONEnvelope.Events.Count > 0)
        {
          SessionInfo si;

          foreach (JSONAnalyticsEvent evt in result.JSONEnvelope.Events)
          {
            si = null;
            // The same session identifier can appear in several events and in several results; one
            // SessionInfo is kept per identifier.
            if (false == this.uploadedSessionIdentifiers.TryGetValue(evt.SessionId, out si))
            {
              si = new SessionInfo(evt.SessionId);
              this.uploadedSessionIdentifiers.Add(evt.SessionId, si);
            }
            else
            {
              si = this.uploadedSessionIdentifiers[evt.SessionId];
            }

            // The setter keeps the first failure, so a later success for the same session does not
            // hide an earlier failure.
            si.Status = newStatus;
            si.WasTraced = evt.IsTraced;

            foundInfo = true;
          }
        }
        else if (result.JSONEnvelope.Counters.Count > 0)
        {
          // A counters-only upload has no session identifiers, so its status goes to the fallback.
          this.OverallStatus = newStatus;
          foundInfo = true;
        }
      }
      // A successful result with nothing to attribute leaves every status unchanged.
      if (false == foundInfo && false == result.WasSuccessful)
      {
        // This might be a total failure, like no network etc. or a 408 
        // response that doesn't contain the session Ids.
        OverallStatus = newStatus;
      }
      LoggingManager.InfoExit(LogCategory.WebOperations);
    }

    private static SendingStatus MapToSendingStatus(HttpStatusCode statusCode)
    {
      LoggingManager.InfoEntry(LogCategory.WebOperations, "status code: {0}", statusCode);
      SendingStatus newStatus;

      // Only 200 counts as success and only 408 as a timeout; every other code, such as 500,
      // becomes FailedOther.
      switch (statusCode)
      {
        case HttpStatusCode.OK:
          newStatus = SendingStatus.Success;
          break;
        case HttpStatusCode.RequestTimeout:
          newStatus = SendingStatus.FailedTimeout;
          break;
        default:
          newStatus = SendingStatus.FailedOther;
          break;
      }

      LoggingManager.InfoExit(LogCategory.WebOperations, "http status code: {0} was mapped to analytics sending status: {1}", statusCode, newStatus);
      return newStatus;
    }

    /// <summary>
    /// The ToString() override.
    /// </summary>
    /// <returns>Returns a string.</returns>
    public override string ToString()
    {
      return string.Format("overallStatus: {0}, session count: {1}",
                                 this.OverallStatus,
                                 this.uploadedSessionIdentifiers.Count);
    }

    /// <summary>
    /// Indicates the success or failure of sending analytics.
    /// </summary>
    public enum SendingStatus
    {
      /// <summary>
      /// The network request succeeded
      /// </summary>
      Success = 0,

      /// <summary>
      /// The network request failed because there was no network connection.
      /// </summary>
      FailedNoNetwork,

      /// <summary>
      /// The network request failed because it timed out.
      /// </summary>
      FailedTimeout,

      /// <summary>
      /// The network request failed for an unknown reason.
      /// </summary>
      FailedOther,
    };

    /// <summary>
    /// Details about the event uploading status of a session.
    /// </summary>
    public class SessionInfo
    {
      private SendingStatus sendingStatus;
      private bool wasTraced;

      /// <summary>
      /// Use in internal frameworks.
      /// </summary>
      internal SessionInfo()
        : this(string.Empty)
      {
      }

      /// <summary>
      /// The identifier is used as the dictionary key in the owning args object.
      /// </summary>
      internal SessionInfo(string sessionId)
      {
        this.Id = sessionId;
      }

      /// <summary>
      /// The session's identifier.
      /// </summary>
      public string Id
      {
        get;
        private set;
      }

      /// <summary>
      /// The event uploading status
      /// </summary>
      public SendingStatus Status
      {
        get
        {
          return this.sendingStatus;
        }

        internal set
        {
          // Keep the first non Success status.
          if (SendingStatus.Success == this.sendingStatus
            && SendingStatus.Success != value)
          {
            this.sendingStatus = value;
          }
        }
      }

      /// <summary>
      /// Whether one or more of the events in this session were traced.
      /// </summary>
      public bool WasTraced
      {
        get
        {
          return this.wasTraced;
        }

        internal set
        {
          // Tracing is very sticky once true.
          if (false == this.wasTraced && value)
          {
            this.wasTraced = value;
          }
        }
      }
    }
  }
}

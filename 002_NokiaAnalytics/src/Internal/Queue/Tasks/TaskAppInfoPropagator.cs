/*
 * For middleware clients only, merges the parent application's fixed properties into the envelope
 * of the client's current event container. The client type check and the envelope update happen
 * under one hold of the client data lock, so both see the same client state. For other client
 * types the task changes nothing.
 */
using Nokia.Analytics.Internal.Data.Client;
using Nokia.Analytics.Internal.Data.Framework;
using Nokia.Analytics.Internal.Data.Global;
using Nokia.Analytics.Internal.Logging;
using Nokia.Analytics.Internal.Queue.Framework;

namespace Nokia.Analytics.Internal.Queue.Tasks
{
  /// <summary>
  /// This task propagates the parent application's information into the current event envelope.
  /// </summary>
  internal class TaskAppInfoPropagator : TaskAnalyticsSynchronous
  {
    #region Private Fields

    private readonly ClientInfo         parentAppInfo;

    #endregion

    #region Constructor and Methods
    #region Constructor

    public TaskAppInfoPropagator(AnalyticsHandle analytics, ClientInfo appInfo) 
	    : base(analytics, TaskType.AppInfoPropagator)
    {
      // The parent info is stored as passed in and is read only when the task runs.
      this.parentAppInfo              = appInfo;
    }
    #endregion

    protected override void PerformTask()
    {
      ClientData clientData           = this.Analytics.Data.ClientSpecificData;

      lock (clientData.Lock)
      {
        ClientType clientType         = clientData.Info.ClientType;

        // Only for middleware clients
        if (clientType == ClientType.Middleware)
        {
          // Only the envelope of the live event container is augmented here.
          JSONAnalyticsEnvelope jsonEnvelope      = clientData.EventContainer.Json.Envelope;

          GlobalDataApplicationInfo.AugmentWithAppFixedProperties(jsonEnvelope, this.parentAppInfo);
        }
      }
    }
    #endregion
  }
}

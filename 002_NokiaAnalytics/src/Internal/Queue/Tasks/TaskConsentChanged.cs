/*
 * Applies a requested consent state to the client and, when a screen name was given, reports an
 * app activation afterward. Under the client data lock, the requested consent is compared with the
 * client's current consent. Only an actual difference is passed to the handle, together with the
 * task's timestamp. The task keeps the Clone() of the caller's consent, not the caller's object.
 */
using System.Runtime.CompilerServices;

using Nokia.Analytics.Internal.Data.Client;
using Nokia.Analytics.Internal.Privacy.Consent.Framework;
using Nokia.Analytics.Internal.Privacy.Consent.Utilities;
using Nokia.Analytics.Internal.Logging;
using Nokia.Analytics.Internal.Queue.Framework;

namespace Nokia.Analytics.Internal.Queue.Tasks
{
  /// <summary>
  /// This task changes client approval state.
  /// </summary>
  internal class TaskConsentChanged : TaskAnalyticsSynchronous
  {
    #region Private Fields
    
    private readonly ConsentState requestedConsent;

    private readonly string appActivationScreenName;
    #endregion

    #region Constructor and Methods
    #region Constructor

    public TaskConsentChanged(AnalyticsHandle analytics, ConsentState requestedConsent, string appActivationScreenName = null) 
	    : base(analytics, TaskType.ConsentPropagator)
    {
      this.requestedConsent           = requestedConsent.Clone();

      this.appActivationScreenName    = appActivationScreenName;
    }
    #endregion

    protected override void PerformTask()
    {
      AnalyticsHandle handle          = this.Analytics;
      ClientData clientData           = handle.Data.ClientSpecificData;

      lock (clientData.Lock)
      {
        /*
         * This is the newly requested consent.
         */
        ConsentState     requestedConsent = this.requestedConsent;

        /*
         * This is the previous consent.
         */
        ConsentState     previousConsent  = clientData.Privacy.ConsentStatus;

        // Track the privacy state so that we know what we're actually using...
        ConsentChanges   changesToApply   = ConsentUtilities.CompareConsents(requestedConsent, previousConsent);

        // Requesting the consent already in effect yields None, so the handle is not called.
        if (changesToApply != ConsentChanges.None)
        {
          handle.HandleConsentStatusChanged(requestedConsent, changesToApply, this.Timestamp);
        }

        // The activation is queued whether or not consent changed, and it is queued while the lock
        // is still held.
        if (!string.IsNullOrEmpty(this.appActivationScreenName))
        {
          handle.WorkQueue.QueueWorkerAppActivated(this.appActivationScreenName);
        }
      }
    }
    #endregion
  }
}

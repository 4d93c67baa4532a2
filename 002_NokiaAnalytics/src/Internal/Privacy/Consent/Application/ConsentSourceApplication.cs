using Nokia.Analytics.Internal.Core;
using Nokia.Analytics.Internal.Data;
using Nokia.Analytics.Internal.Enums;
using Nokia.Analytics.Internal.Privacy.Consent.Framework;
using Nokia.Analytics.Internal.Privacy.Consent.Source;
using Nokia.Analytics.Internal.Queue;
using System;

namespace Nokia.Analytics.Internal.Privacy.Consent.Application
{
    /// <summary>
    /// Consent source to be used with Application consent logic
    /// </summary>
    internal class ConsentSourceApplication : ConsentSource
    {
        /// <summary>
        /// Starts opted in with no primary consent applicable, so an app that never sets consent
        /// logs by default; the fresh UtcNow timestamp keeps this state from matching IsDefault.
        /// </summary>
        public override ConsentState ReadInitialConsent()
        {
            ConsentState initialConsentState = new ConsentState();

            initialConsentState.Type = ConsentSourceType.Application;
            initialConsentState.ModifiedTime = DateTime.UtcNow;
            initialConsentState.PrimaryConsentStatus = PrimaryConsentStatus.NotApplicable;
            initialConsentState.SecondaryConsentStatus = AnalyticsConsentStatus.OptedIn;

            return initialConsentState;
        }

        public override ConsentState ReadLatestConsent()
        {
            ConsentState globalConsentState = DataManager.ProcessGlobalData.Privacy.ConsentStatus;
            // Primary consent is forced to NotApplicable because the application algorithm never
            // uses the device primary value, whatever the stored global state holds.
            globalConsentState.PrimaryConsentStatus = PrimaryConsentStatus.NotApplicable;

            return globalConsentState;
        }

        public override void HandleApplicationInitiatedConsentChange(ConsentState newConsentState)
        {
            UpdateGlobalConsentIfChanged(newConsentState, BroadcastOp.BroadcastChanges);
        }
        
        /// <summary>
        /// Only the app-activated worker is queued here; the global state passed in is not used,
        /// since the application source has no device value to compare against.
        /// </summary>
        public override void DetectConsentChangesAfterActivation(AnalyticsHandle handle, ConsentState globalConsentState, string screenName)
        {
            // Application consent is used as the only guideline for consent after the app has been activated. 
            // Queues a worker to detect consent changes before first session start after a session start.
            handle.WorkQueue.QueueWorkerAppActivated(screenName);
        }

        public override void DetectConsentChangesAfterInitialization(AnalyticsHandle handle, ConsentState globalConsentState)
        {
            // Application consent algorithm uses full ConsentPropagator at initialization phase.
            handle.WorkQueue.QueueWorkerConsentPropagator(globalConsentState, WorkQueue.ConsentPropagationPosition.BeforeSessionStartDuringInitialization);
        }

        public override ConsentSourceType SourceType
        {
            get
            {
                return ConsentSourceType.Application;
            }
        }
    }
}

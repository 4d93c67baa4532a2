using Nokia.Analytics.Internal.Core;
using Nokia.Analytics.Internal.Enums;
using Nokia.Analytics.Internal.Privacy.Consent.Device.Internal;
using Nokia.Analytics.Internal.Privacy.Consent.Framework;
using Nokia.Analytics.Internal.Privacy.Consent.Source;
using Nokia.Analytics.Internal.Queue;

namespace Nokia.Analytics.Internal.Privacy.Consent.Device
{
    /// <summary>
    /// Consent source to be used with Device consent logic
    /// </summary>
    internal class ConsentSourceDevice : ConsentSource
    {
        private readonly CentralConsentUtils centralConsentUtils;

        public ConsentSourceDevice()
        {
            centralConsentUtils = new CentralConsentUtils();
        }

        /// <summary>
        /// Each call reads the central registry again, so the result reflects the device settings
        /// at the time of the call and is never cached.
        /// </summary>
        public override ConsentState ReadLatestConsent()
        {
            ConsentState latestConsentState = CentralConsentUtils.ReadCentralConsent();
            return latestConsentState;
        }

        /// <summary>
        /// Left empty on purpose: calls from the app must not override the device-wide setting.
        /// </summary>
        public override void HandleApplicationInitiatedConsentChange(ConsentState newConsentState)
        {
            // Noop: Device Consent algorithm is guided by Central Device Consent.
        }
        /// <summary>
        /// Unlike the application source, the device value can change while the app is in the
        /// background, so it is compared against the global state on every activation.
        /// </summary>
        public override void DetectConsentChangesAfterActivation(AnalyticsHandle handle, ConsentState globalConsentState, string screenName)
        {
            // Device consent is mainly used to determine consent after the app has been activated. Application consent's main use is during the application initialization phase. 
            // Queues the worker that reads the device consent and compares against the global consent and applies the changes, 
            // if any. The changes are applied before the next session start after the session start has been gated to wait until
            // after the consent propagation.
            handle.WorkQueue.QueueWorkerConsentPropagatorAfterAppActivation(globalConsentState, screenName);
        }
        public override void DetectConsentChangesAfterInitialization(AnalyticsHandle handle, ConsentState globalConsentState)
        {
            // Queues the ConsentPropagator worker before SessionStart to make sure global consent is read before session start begins.
            handle.WorkQueue.QueueWorkerConsentPropagator(globalConsentState, WorkQueue.ConsentPropagationPosition.BeforeSessionStartDuringInitialization);
        }

        public override ConsentSourceType SourceType
        {
            get
            {
                return ConsentSourceType.Device;
            }
        }
    }
}

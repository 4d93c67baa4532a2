/*
 * Keeps the shared global consent state in step with a platform consent source, with subclasses
 * supplying how consent is read and which source type they are. RefreshGlobalConsent reads consent
 * under the global data lock, choosing the initial or the latest reading, and passes it to
 * UpdateGlobalConsentIfChanged. That method compares the reading with the cached state and calls
 * ForceUpdateGlobalConsent only when they differ. ForceUpdateGlobalConsent stores the state, saves
 * global settings, resets user identifiers on an opt-in and, unless told not to, broadcasts the
 * change through the handle manager.
 */
using System;
using Nokia.Analytics.Internal.Data;
using Nokia.Analytics.Internal.Data.Global;
using Nokia.Analytics.Internal.Enums;
using Nokia.Analytics.Internal.Privacy.Consent.Framework;
using Nokia.Analytics.Internal.Privacy.Consent.Utilities;
using Nokia.Analytics.Internal.Core;
using Nokia.Analytics.Internal.Storage;

namespace Nokia.Analytics.Internal.Privacy.Consent.Source
{
    abstract class ConsentSource
    {
        /// <summary>
        /// Tells ForceUpdateGlobalConsent whether a detected change is announced through
        /// BeginBroadcastConsentChanged or only stored and saved.
        /// </summary>
        public enum BroadcastOp
        {
            BroadcastChanges,
            DisableBroadcast
        }

        // Get the latest consent from platform.
        public abstract ConsentState ReadLatestConsent();

        public abstract void HandleApplicationInitiatedConsentChange(ConsentState newConsentState);

        /// <summary>
        /// Compared with the type recorded in the cached consent, so RefreshGlobalConsent can tell
        /// that consent now comes from a different source.
        /// </summary>
        public abstract ConsentSourceType SourceType { get; }

        public ConsentState RefreshGlobalConsent(BroadcastOp broadcast = BroadcastOp.BroadcastChanges)
        {
            ConsentState newConsentState = null;

            GlobalData gData = DataManager.ProcessGlobalData;
            // The whole read, compare and store sequence runs under gData.Lock. The lock inside
            // ForceUpdateGlobalConsent is taken again by the same thread, which C# locks allow, so
            // saving settings and broadcasting also happen while this lock is held.
            lock (gData.Lock)
            {
                GlobalDataPrivacy gPrivacy = gData.Privacy;

                ConsentState newLatestConsentState = null;
                ConsentState cachedConsentStatus = gPrivacy.ConsentStatus;

                // The initial reading is used when nothing is cached, when the cached state is
                // still the default, or when it came from another source type; otherwise the
                // latest reading is enough.
                bool needToReadInitialConsent = (cachedConsentStatus == null) || cachedConsentStatus.IsDefault;

                // Detect the case that we need to switch consent source.
                if ((cachedConsentStatus != null) && (cachedConsentStatus.Type != SourceType))
                {
                    needToReadInitialConsent = true;
                }

                // should read initial consent?
                if (needToReadInitialConsent)
                {
                    // read initial consent
                    newLatestConsentState = ReadInitialConsent();
                }
                else
                {
                    // read latest consent
                    newLatestConsentState = ReadLatestConsent();
                }

                // update global consent
                newConsentState = UpdateGlobalConsentIfChanged(newLatestConsentState, cachedConsentStatus, broadcast);
            }

            return newConsentState;
        }


        /// <summary>
        /// Subclasses may override this to read consent differently the first time or after a
        /// source switch; by default it is the same as the latest reading.
        /// </summary>
        public virtual ConsentState ReadInitialConsent()
        {
            return ReadLatestConsent();
        }

        public virtual void DetectConsentChangesAfterActivation(AnalyticsHandle handle, ConsentState globalConsentState, string screenName)
        {
            // Nothing to do here for now.
        }

        public virtual void DetectConsentChangesAfterInitialization(AnalyticsHandle handle, ConsentState globalConsentState)
        {
            // Nothing to do here for now.
        }

        /// <summary>
        /// Takes the cached state as the old value without locking itself; the lock is taken only
        /// inside ForceUpdateGlobalConsent once a difference is found.
        /// </summary>
        protected ConsentState UpdateGlobalConsentIfChanged(ConsentState newConsentState, BroadcastOp broadcast = BroadcastOp.BroadcastChanges)
        {
            ConsentState oldConsentState = DataManager.ProcessGlobalData.Privacy.ConsentStatus;

            ConsentState updatedConsentState = UpdateGlobalConsentIfChanged(newConsentState, oldConsentState, broadcast);

            return updatedConsentState;
        }

        protected ConsentState UpdateGlobalConsentIfChanged(ConsentState newConsentState, ConsentState oldConsentState, BroadcastOp broadcast = BroadcastOp.BroadcastChanges)
        {
            ConsentState updatedConsentState = oldConsentState;

            ConsentChanges changeInfo = ConsentUtilities.CompareConsents(newConsentState, oldConsentState);

            // When CompareConsents reports no change, the old state object is returned and nothing
            // is stored, saved or broadcast.
            if (changeInfo != ConsentChanges.None)
            {
                // Something changed, save the new consent and notify everyone who is listening.
                updatedConsentState = ForceUpdateGlobalConsent(newConsentState, changeInfo, broadcast);
            }

            return updatedConsentState;
        }

        protected ConsentState ForceUpdateGlobalConsent(ConsentState newConsentState, ConsentChanges changeInfo, BroadcastOp broadcast = BroadcastOp.BroadcastChanges)
        {
            ConsentState retval = null;

            bool consentHasChanged = false;

            GlobalData gData = DataManager.ProcessGlobalData;
            lock (gData.Lock)
            {
                // Only opt-in, opt-out and app-disabled changes are treated as changes to publish;
                // any other value still stores the new state and saves settings below, but nothing
                // is broadcast.
                switch (changeInfo)
                {
                    case ConsentChanges.UserOptedIn:
                    case ConsentChanges.UserOptedOut:
                    case ConsentChanges.AppDisabledLogging:
                        switch (newConsentState.SecondaryConsentStatus)
                        {
                            case AnalyticsConsentStatus.OptedIn:
                                // When the user opts in, we expect to have a new device Id.
                                // Whether the user just opted in, or the user switched phones, it's important to do this now
                                // so that we don't attribute the user's future activities to the previous device Id.
                                // This is also needed by the consent switching scenario, when we detect consent availability just after app launch.
                                gData.Identifiers.ResetUserIdentifiers();
                                break;
                            case AnalyticsConsentStatus.NotYetSet:
                                // Nothing to do.
                                break;
                            case AnalyticsConsentStatus.OptedOut:
                                break;
                        }

                        consentHasChanged = true;
                        break;

                    case ConsentChanges.None:
                    default:
                        consentHasChanged = false;
                        break;
                }

                // The new state replaces the cached one whatever the change kind, and the method
                // always returns it.
                gData.Privacy.ConsentStatus = newConsentState;
                retval = newConsentState;
            }

            AnalyticsSettingsStore.SaveGlobalSettings();

            // If changed, publish change.
            if (consentHasChanged)
            {
                switch (broadcast)
                {
                    case BroadcastOp.BroadcastChanges:
                        HandleManager.Handle.BeginBroadcastConsentChanged(newConsentState);
                        break;

                    case BroadcastOp.DisableBroadcast:
                        // Nothing.
                        break;
                }
            }

            return retval;
        }

        /// <summary>
        /// Reads the cached state under the lock; the result is null until some state has been
        /// stored.
        /// </summary>
        public ConsentState CurrentConsentState
        {
            get
            {
                ConsentState retval = null;
                GlobalData gData = DataManager.ProcessGlobalData;
                lock (gData.Lock)
                {
                    retval = gData.Privacy.ConsentStatus;
                }
                return retval;
            }
        }

        /// <summary>
        /// Dereferences CurrentConsentState, so it needs a state stored first, for example by
        /// RefreshGlobalConsent.
        /// </summary>
        public virtual PrimaryConsentStatus PrimaryConsentStatus
        {
            get
            {
                ConsentState cs = CurrentConsentState;
                return cs.PrimaryConsentStatus;
            }
        }

        public virtual AnalyticsConsentStatus SecondaryConsentStatus
        {
            get
            {
                ConsentState cs = CurrentConsentState;
                return cs.SecondaryConsentStatus;
            }
        }
    }
}

/*
 * Gates premium use on a cached concurrent-session result. UpdateNonConcurrentSessionCacheAsync
 * refreshes the cached _allowPremium flag by asking UserConcurrency, but only when the network is
 * available and the user is upgraded and signed in. Otherwise it resets the flag to true.
 * VerifyNonConcurrentSession reads that flag without any network call. When the flag is false, it
 * shows an error dialog at once if the app is visible, or defers the dialog until
 * VisibilityChanged reports the app visible again. A denial only takes effect after an update has
 * run, since the flag starts as true.
 */
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.Networking;
using MusicNotificationModels = Nokia.Entertainment.Music.Client.Models.Notification;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Account.Concurrency;
using Nokia.Music.Features.Account.Entitlements;
using System;
using System.Threading.Tasks;
using AccountState = Nokia.Music.Features.Account.AccountState;

namespace Nokia.Entertainment.Music.Client.Models.Premium
{
    [Obsolete("TODO - Merge this into the feature common implementation")]
    internal class ConcurrencyChecker : IConcurrencyChecker
    {
        private IVisibilityModel _visibilityModel;
        /// <summary>
        /// Starts true, so verification passes until an update reports a concurrent session.
        /// </summary>
        private bool _allowPremium = true;
        /// <summary>
        /// Set when a failure happens while the app is hidden, and cleared once the dialog is
        /// shown.
        /// </summary>
        private bool _showMessageWhenVisible;

        [Inject]
        public IAccount Account { private get; set; }

        [Inject]
        public IUserEntitlements UserEntitlements { private get; set; }

        [Inject]
        public IUserConcurrency UserConcurrency { private get; set; }

        [Inject]
        public Nokia.Music.IMusicClient MusicClient { private get; set; }

        [Inject]
        public MusicNotificationModels.IMessageDialog MessageDialog { private get; set; }

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        [Inject]
        public IDeviceNetworkInformation DeviceNetworkInformation { private get; set; }

        [Inject]
        public IVisibilityModel VisibilityModel
        {
            private get 
            {
                return _visibilityModel;
            }
            set
            {
                _visibilityModel = value;

                if (_visibilityModel != null)
                {
                    // Deferred messages rely on this subscription, so the model must be assigned
                    // through this setter.
                    _visibilityModel.VisibilityChanged += VisibilityModelOnVisibilityChanged;
                }
            }
        }

        public bool VerifyNonConcurrentSession()
        {
            Logger.Debug(this, "VerifyNonConcurrentSession");

            if (!_allowPremium)
            {
                if (VisibilityModel.IsCurrentlyVisible)
                {
                    ShowFailureMessage();
                }
                else
                {
                    _showMessageWhenVisible = true;
                }

                // Logged on every failed check, whether the dialog is shown now or deferred.
                MusicAnalytics.LogAction(AnalyticsEventType.ConcurrentUsageDetected, null, false);

                return false;
            }

            return true;
        }

        public async Task UpdateNonConcurrentSessionCacheAsync()
        {
            Logger.Debug(this, "UpdateNonConcurrentSessionCacheAsync");

            if (DeviceNetworkInformation.IsNetworkAvailable && UserEntitlements.IsUpgraded && Account.AccountState == AccountState.SignedIn)
            {
                _allowPremium = await UserConcurrency.CheckConcurrentSession();
            }
            else
            {
                // With no network, no upgrade or no sign-in, no check is made and premium is
                // allowed.
                _allowPremium = true;
            }
        }

        private void VisibilityModelOnVisibilityChanged(bool isVisible)
        {
            // Becoming visible does nothing unless a failure message was deferred.
            if (isVisible && _showMessageWhenVisible)
            {
                ShowFailureMessage();
            }
        }

        private void ShowFailureMessage()
        {
            // ShowAsync is not awaited, so the flag is cleared right after the dialog is started
            // rather than after it closes.
            MessageDialog.ShowAsync(
                Translation.ConcurrencyErrorMessage,
                string.Empty,
                new MusicNotificationModels.MessageDialogCommand(
                    MusicNotificationModels.MessageDialogCommandType.Ok));

            _showMessageWhenVisible = false;
        }
    }
}

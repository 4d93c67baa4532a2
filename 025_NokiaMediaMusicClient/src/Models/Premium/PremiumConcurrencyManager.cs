/*
 * Decides whether a premium feature (high-quality audio, lyrics, offline songs beyond the default
 * limit, skips beyond the default limit) may be used, answering through a callback rather than a
 * return value. Each public check first compares the user's entitlements or usage with the default
 * entitlement and passes true at once when the default already covers it. Otherwise it defers to
 * CheckPremiumStatusAsync, which logs a user session with the music service at most once per ten
 * minutes and reuses the last answer between calls. A refused session also shows a "too many
 * users" message on the UI thread. Callers must cope with the callback running either
 * synchronously or after an awaited network call.
 */
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.Data;
using Nokia.Media.AudioAgent.Core.Data.Interfaces;
using Nokia.Media.AudioAgent.Core.Data.Types;
using Nokia.Music;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Music.Features.Account;
using Nokia.Music.Private;
using Nokia.Music.Private.Types;
using Nokia.Utilities.Culture;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Notification;
using System;
using Nokia.Utilities;

namespace Nokia.Media.MusicClient.Models.Premium
{
    public class PremiumConcurrencyManager : IPremiumConcurrencyManager
    {
        /// <summary>
        /// TicksPerMinute is 600,000,000, so the window is 6,000,000,000 ticks; because _timestamp
        /// starts at 0, the first check always reaches the service.
        /// </summary>
        private const long TimeBetweenCalls = TimeSpan.TicksPerMinute * 10;
        private readonly IApplicationCulture _applicationCulture;
        private readonly IApplicationDispatcherService _applicationDispatcherService;
        private readonly IRadioDataRepository _dataRepository;
        private readonly IMusicClientFactory _musicClientFactory;
        private readonly IMessageBox _messageBox;
        private readonly IUserEntitlements _userEntitlements;

        private long _timestamp;
        /// <summary>
        /// Starts true, so a check served from the cache before any service answer is recorded
        /// allows the feature.
        /// </summary>
        private bool _cachedStatus = true;

        public PremiumConcurrencyManager(IApplicationCulture applicationCulture,
            IRadioDataRepository dataRepository, IMusicClientFactory musicClientFactory, IUserEntitlements userEntitlements,
            IMessageBox messageBox, IApplicationDispatcherService applicationDispatcherService)
        {
            _applicationCulture = applicationCulture;
            _dataRepository = dataRepository;
            _musicClientFactory = musicClientFactory;
            _userEntitlements = userEntitlements;
            _messageBox = messageBox;
            _applicationDispatcherService = applicationDispatcherService;

            // Zeroing the timestamp makes the next premium check query the service again instead
            // of reusing the cached answer.
            _userEntitlements.EntitlementsUpdated += delegate { _timestamp = 0; };
        }

        #region Fields

        /// <summary>
        /// Gets the <see cref="ISignInManager"/> used for retrieving information about the currently signed in user.
        /// </summary>
        [Inject]
        public ISignInManager SignInManager { private get; set; }

        #endregion // Fields

        #region IPremiumConcurrencyManager Methods

        /// <summary>
        /// Checks the HQ audio status.
        /// </summary>
        /// <param name="resultAction">A callback to notify</param>
        public void CheckHqStatus(Action<bool> resultAction)
        {
            // The service is consulted only when HQ is currently granted but not granted by
            // default; a null HighQualityAudio, or HQ granted by default, passes true.
            if (_userEntitlements.HighQualityAudio != null && _userEntitlements.HighQualityAudio.Current && !_userEntitlements.HighQualityAudio.Default)
            {
                CheckPremiumStatusAsync(resultAction);
            }
            else // HQ off by default
            {
                resultAction(true);
            }
        }

        /// <summary>
        /// Checks the lyrics status.
        /// </summary>
        /// <param name="resultAction">A callback to notify</param>
        public void CheckLyricsStatus(Action<bool> resultAction)
        {
            if (_userEntitlements.ShowLyrics.Current && !_userEntitlements.ShowLyrics.Default) // Lyrics off by default
            {
                CheckPremiumStatusAsync(resultAction);
            }
            else
            {
                resultAction(true);
            }
        }

        /// <summary>
        /// Checks the offline limit status.
        /// </summary>
        /// <param name="offlineCount">Current number of offline songs</param>
        /// <param name="resultAction">A callback to notify</param>
        public void CheckOfflineLimitStatus(int offlineCount, Action<bool> resultAction)
        {
            // For example, with a default limit of 100, a count of 100 triggers the service check
            // while 99 passes true directly.
            if (offlineCount >= _userEntitlements.OfflineLimit.Default)
            {
                CheckPremiumStatusAsync(resultAction);
            }
            else
            {
                resultAction(true);
            }
        }

        /// <summary>
        /// Checks the skip limit status.
        /// </summary>
        /// <param name="resultAction">A callback to notify</param>
        public void CheckSkipLimitStatus(Action<bool> resultAction)
        {
            // Skip data is kept per territory; when none exists for the current territory the
            // limit is treated as not reached.
            IRadioSkipData skipData = _dataRepository.FetchRadioSkipData(_applicationCulture.Territory);

            if (skipData != null && skipData.SkipCount >= _userEntitlements.SkipLimit.Default.MaxAllowed)
            {
                CheckPremiumStatusAsync(resultAction);
            }
            else
            {
                resultAction(true);
            }
        }

        #endregion // IPremiumConcurrencyManager Methods

        #region Private Methods

        /// <summary>
        /// Checks the status by calling the MS API
        /// </summary>
        /// <param name="resultAction">A callback to notify</param>
        private async void CheckPremiumStatusAsync(Action<bool> resultAction)
        {
            // Uses UTC ticks so the elapsed-time comparison is not affected by local clock zone
            // changes.
            long currentTimestamp = DateTime.UtcNow.Ticks;

            // Have we checked in the last limit?
            if (SignInManager.CurrentUser != null && SignInManager.CurrentUser.AccountState == AccountState.SignedIn)
            {
                if (currentTimestamp - _timestamp > TimeBetweenCalls)
                {
                    // The timestamp is stamped before the await, so any check arriving while the
                    // request is in flight takes the cached branch and receives the previous
                    // status.
                    _timestamp = currentTimestamp;

                    Response<bool> response =
                        await
                            _musicClientFactory.Create()
                                .LogUserSessionAsync(DeviceType.Wp);

                    bool isHqAllowed = true;

                    // Only a successful response with a false result refuses; a failed request
                    // leaves the feature allowed.
                    if (response.Succeeded && !response.Result)
                    {
                        isHqAllowed = false;

                        // The message box is marshalled to the UI dispatcher because this code may
                        // resume off the UI thread after the await.
                        _applicationDispatcherService.UiDispatch(ShowTooManyUsersMessage);
                    }

                    _cachedStatus = isHqAllowed;

                    resultAction(isHqAllowed);
                }
                else
                {
                    if (!_cachedStatus)
                    {
                        // Repeats the refusal message on every cached refusal, so the user sees it
                        // each time the feature is attempted within the window.
                        _applicationDispatcherService.UiDispatch(ShowTooManyUsersMessage);
                    }

                    resultAction(_cachedStatus);
                }
            }
            else
            {
                // Users who are not signed in are allowed without touching the timestamp or cached
                // status.
                resultAction(true);
            }
        }
        
        /// <summary>
        /// Shows the too many users message.
        /// </summary>
        private void ShowTooManyUsersMessage()
        {
            _messageBox.BeginShow(Translations.Resource.PremiumTooManyUsersTitle, Translations.Resource.PremiumTooManyUsersMessage1, new[] { Translations.Resource.MessageBoxOkButton });
        }

        #endregion // Private Methods
    }
}

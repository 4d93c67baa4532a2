/*
 * Keeps the signed-in user's preferences from the music service and refetches them at most once
 * per 30 minutes for each user. SyncUserPreferences first requires silent sign-in, then under a
 * one-slot semaphore returns the cached copy if it is fresh and belongs to the same user;
 * otherwise it fetches all preferences and records the time and user id. The two setters push a
 * single preference to the service and then invalidate the cache, so the next sync fetches again.
 */
namespace Nokia.Media.MusicClient.Models.Account
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using System.Threading.Tasks;
    using Nokia.Media.MusicClient.Models.CommonFeatures;
    using Nokia.Music;
    using Nokia.Music.Features.Account;
    using Nokia.Music.Features.Utilities;
    using Nokia.Music.Private;
    using Nokia.Music.Private.Types.Preferences;

    public class UserPreferences : IUserPreferences, IApiResponseInfo
    {
        /// <summary>
        /// For example, preferences synced at 10:00 server time are served from the cache until
        /// 10:30.
        /// </summary>
        private static readonly TimeSpan CachePreferencesAgeLimit = TimeSpan.FromMinutes(30);

        private readonly SemaphoreSlim _preferencesLock = new SemaphoreSlim(1);
        private DateTime _cachedPreferencesSyncDate;
        private string _cachedPreferencesUserId;
        
        [Inject]
        public IMusicClientFactory MusicClientFactory { private get; set; }

        [Inject]
        public ISignInManager SignInManager { private get; set; }

        [Inject]
        public IFeatureInjection FeatureInjection { private get; set; }

        public AllPreferences AllPreferences { get; private set; }

        public Response LastApiResponse { get; private set; }

        /// <summary>
        /// Returns a value indicating whether or not the Notification All preference is 'on', returning false if any errors are encountered.
        /// </summary>
        public async Task<bool> CanUseLiveTile()
        {
            // Any failed sync or missing notifications section gives false rather than an
            // exception.
            var success = await SyncUserPreferences();
            if (success && AllPreferences != null && AllPreferences.Notifications != null)
            {
                return AllPreferences.Notifications.All;
            }

            return false;
        }

        public async Task SetAutoFavouritePreference(bool value)
        {
            var musicClient = MusicClientFactory.Create();

            await musicClient.UpdateUserPreferenceAsync("tastefeature", "autofavourite", value);

            // Runs only after the update call completes, so an update that throws leaves the cache
            // as it was.
            ClearCacheInfo();
        }

        public async Task SetPushNoticationUserPreference(bool value)
        {
            var musicClient = MusicClientFactory.Create();

            await musicClient.UpdateUserPreferenceAsync("notifications", "all", value);

            ClearCacheInfo();
        }

        [SuppressMessage("Microsoft.Usage", "CA2222:DoNotDecreaseInheritedMemberVisibility", Justification = "AS designed")]
        public async Task<bool> SyncUserPreferences()
        {
            var success = false;

            if (!await this.FeatureInjection.AccountInstance.ToStateAsync(AccountStateRequirement.SilentSignIn).ConfigureAwait(false))
            {
                return success;
            }

            // Waits at most five seconds; if the semaphore is not obtained, the cache check is
            // skipped, the fetch runs without the lock and nothing is released.
            var lockAquired = await _preferencesLock.WaitAsync(TimeSpan.FromSeconds(5));
            try
            {
                // The sync time must fall after now minus 30 minutes; a cleared time of
                // DateTime.MinValue always fails this test.
                if (lockAquired && AllPreferences != null && _cachedPreferencesUserId == SignInManager.CurrentUser.Id
                    && _cachedPreferencesSyncDate > System.ServerTime.DateTimeUtc.Add(CachePreferencesAgeLimit.Negate()))
                {
                    return true;
                }

                // Cleared before fetching, so a failed fetch leaves the old AllPreferences marked
                // stale and the next call tries again.
                ClearCacheInfo();

                var musicClient = MusicClientFactory.Create();
                var response = await musicClient.GetAllPreferencesAsync();
                LastApiResponse = response;
                success = response.Succeeded;

                if (response.Succeeded)
                {
                    AllPreferences = response.Result;
                    _cachedPreferencesSyncDate = System.ServerTime.DateTimeUtc;
                    _cachedPreferencesUserId = SignInManager.CurrentUser.Id;
                }
            }
            finally
            {
                if (lockAquired)
                {
                    _preferencesLock.Release();
                }
            }

            return success;
        }

        private void ClearCacheInfo()
        {
            _cachedPreferencesSyncDate = DateTime.MinValue;
            _cachedPreferencesUserId = null;
        }
    }
}

/*
 * Works out whether the signed-in user has a taste profile, meaning at least one liked artist, and
 * keeps the answer as a nullable state together with the server time it was set.
 * CheckTasteProfileExists runs one check at a time through a static semaphore. It reuses a state
 * younger than one minute, then looks at locally cached favourites, and only with a network and a
 * met sign-in requirement asks the music service for a liked-artist relationship. Favourite-artist
 * cache events and user changes update the state between checks, and each change of state raises
 * UserTasteProfileStateChanged.
 */
namespace Nokia.Media.MusicClient.Models.Taste
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Nokia.Media.AudioAgent.Core.Data;
    using Nokia.Media.MusicClient.Models.Account;
    using Nokia.Media.MusicClient.Models.CommonFeatures;
    using Nokia.Music;
    using Nokia.Music.Features.Favourites;
    using Nokia.Music.Private;
    using Nokia.Music.Private.Types;
    using Nokia.Music.Private.Types.Relationships;
    using Nokia.Utilities.Logging;
    using Nokia.Utilities.Network;

    public class TasteProfile : PropertyChangedRaisingBase, ITasteProfile
    {
        /// <summary>
        /// Static with a count of 1, so it acts as an async lock shared by all instances: a second
        /// check waits until the first releases it.
        /// </summary>
        private static readonly SemaphoreSlim Semaphore = new SemaphoreSlim(1);

        /// <summary>
        /// How long a stored state is reused by CheckTasteProfileExists before a new check is made.
        /// </summary>
        private static TimeSpan cacheProfileStateAgeLimit = TimeSpan.FromMinutes(1);

        private IFavouriteArtistsCache _favouriteArtistsCache;

        private IFeatureInjection _featureInjection;

        private bool _isCheckingTasteProfile;

        private bool _listeningForUserChange;
        /// <summary>
        /// Null means unknown or cleared; the age check in CheckTasteProfileExists and
        /// CheckCachedTasteProfile treat null as having no usable answer.
        /// </summary>
        private TasteProfileState? _userTasteProfile;

        /// <summary>
        /// DateTime.MinValue makes any stored state count as expired, forcing the next check to go
        /// past the cache.
        /// </summary>
        private DateTime _userTasteProfileCheckDate;

        private event Action _userTasteProfileStateChanged;

        [Inject]
        public IDeviceNetworkInformation DeviceNetworkInformation { get; set; }

        [Inject]
        public IFavouriteDataRepository FavouriteRepository { get; set; }

        [Inject]
        public IFeatureInjection FeatureInjection
        {
            get
            {
                return this._featureInjection;
            }

            set
            {
                this._featureInjection = value;
                // Each non-null assignment creates a new cache and subscribes to its addition and
                // removal events; assigning null leaves the previous cache in place.
                if (this._featureInjection != null)
                {
                    this._favouriteArtistsCache = this._featureInjection.CreateFavouriteArtistsCache();
                    this._favouriteArtistsCache.RemovalSuccess += this.FavouriteArtistsCacheOnRemovalSuccess;
                    this._favouriteArtistsCache.AdditionSuccess += this.FavouriteArtistsCacheOnAdditionSuccess;
                }
            }
        }

        [Inject]
        public IMusicClientFactory MusicClientFactory { get; set; }

        [Inject]
        public ISignInManager SignInManager { get; set; }

        public TasteProfileState? CurrentUserTasteProfileState
        {
            get
            {
                return this._userTasteProfile;
            }

            private set
            {
                // Handlers run only on a real change, including a change to or from null.
                if (this._userTasteProfile != value)
                {
                    this._userTasteProfile = value;
                    // Copied to a local so a handler removed between the null test and the call
                    // cannot cause a null invocation.
                    var userTasteProfileStateChanged = this._userTasteProfileStateChanged;
                    if (userTasteProfileStateChanged != null)
                    {
                        userTasteProfileStateChanged();
                    }
                }
            }
        }

        public bool IsCheckingTasteProfile
        {
            get
            {
                return this._isCheckingTasteProfile;
            }

            private set
            {
                this.SetProperty(ref this._isCheckingTasteProfile, value, "IsCheckingTasteProfile");
            }
        }

        public event Action UserTasteProfileStateChanged
        {
            add
            {
                this._userTasteProfileStateChanged += value;
            }

            remove
            {
                this._userTasteProfileStateChanged -= value;
            }
        }

        public TasteProfileState CheckCachedTasteProfile()
        {
            // Ignores the age of the stored state. Example: state null and the cache holding 3
            // artists gives HasProfile; state null and no cache gives NoProfile.
            TasteProfileState? result = this.CurrentUserTasteProfileState;

            if (result == null)
            {
                if (this._favouriteArtistsCache != null)
                {
                    if (this._favouriteArtistsCache.Count > 0)
                    {
                        result = TasteProfileState.HasProfile;
                    }
                }
            }

            return result ?? TasteProfileState.NoProfile;
        }

        public async Task<TasteProfileState> CheckTasteProfileExists()
        {
            await Semaphore.WaitAsync();
            try
            {
                var canCheck = false;

                // The UserChanged subscription is made once, on the first check, not when
                // SignInManager is injected.
                if (!this._listeningForUserChange)
                {
                    this._listeningForUserChange = true;

                    this.SignInManager.UserChanged += this.OnSignInManagerUserChanged;
                }

                // Example: a state set at 10:00:30 server time and checked at 10:01:00 is newer
                // than the 10:00:00 limit, so it is returned without a network call.
                if (this._userTasteProfile != null && this._userTasteProfileCheckDate > ServerTime.DateTimeUtc.Add(cacheProfileStateAgeLimit.Negate()))
                {
                    return this._userTasteProfile.Value;
                }

                // Local favourites for the current account answer HasProfile at once, without
                // storing the state or its time.
                if (!string.IsNullOrEmpty(this.FeatureInjection.AccountInstance.Id)
                    && this.FavouriteRepository.GetAllCachedFavourites(this.FeatureInjection.AccountInstance.Id).Any())
                {
                    return TasteProfileState.HasProfile;
                }

                // Written through the field, so clearing here raises no state-changed event.
                this._userTasteProfile = null;
                this._userTasteProfileCheckDate = DateTime.MinValue;

                // CannotCheck is returned when there is no network and is never stored.
                var result = TasteProfileState.CannotCheck;
                if (this.DeviceNetworkInformation.IsNetworkAvailable)
                {
                    this.IsCheckingTasteProfile = true;

                    // ConfigureAwait(false) lets the rest of the check, including the property and
                    // event updates, continue off the calling context.
                    canCheck = await this.FeatureInjection.AccountInstance.ToStateAsync(Nokia.Music.Features.Account.AccountStateRequirement.SignInRequired).ConfigureAwait(false);

                    if (canCheck)
                    {
                        result = await this.OnSignedInUser().ConfigureAwait(false);
                    }
                    else
                    {
                        // A sign-in that was declined (or failed) is kept as the check's result,
                        // so the home page's background refresh does not ask again.
                        this.CurrentUserTasteProfileState = result = TasteProfileState.CheckFailed;
                        this._userTasteProfileCheckDate = ServerTime.DateTimeUtc;
                    }
                }
                else
                {
                    Logger.Info(this, "No network connection available to check taste profile, skipping");
                }

                return result;
            }
            finally
            {
                // Runs on every exit, the early returns and exceptions included, so the flag is
                // reset and the semaphore always released.
                this.IsCheckingTasteProfile = false;
                Semaphore.Release();
            }
        }

        private void FavouriteArtistsCacheOnAdditionSuccess(object sender, FavouriteSuccessEventArgs favouriteSuccessEventArgs)
        {
            // A successful addition means a profile now exists; the timestamp lets checks reuse
            // this for one minute.
            this.CurrentUserTasteProfileState = TasteProfileState.HasProfile;
            this._userTasteProfileCheckDate = ServerTime.DateTimeUtc;
        }

        private void FavouriteArtistsCacheOnRemovalSuccess(object sender, FavouriteSuccessEventArgs favouriteSuccessEventArgs)
        {
            if (this._favouriteArtistsCache != null)
            {
                // Only removing the last artist clears the state, to null rather than NoProfile,
                // so the next check asks again.
                if (this._favouriteArtistsCache.Count == 0)
                {
                    this.CurrentUserTasteProfileState = null;
                    this._userTasteProfileCheckDate = ServerTime.DateTimeUtc;
                }
            }
        }

        /// <summary>
        /// We will refresh taste profile state when new user is signed-in and when UserChanged event is fired.
        /// </summary>
        private async void OnSignInManagerUserChanged()
        {
            // Skipped while a check is running, so a user change during a check does not queue a
            // second one.
            if (this.SignInManager.CurrentUser != null && !this.IsCheckingTasteProfile)
            {
                ///This will trigger a new taste profile check not matter how long it has been since the last one.
                this._userTasteProfileCheckDate = DateTime.MinValue;

                var result = await this.CheckTasteProfileExists().ConfigureAwait(false);
                // Stores the result even when it is CannotCheck or a favourites-only HasProfile,
                // which the check itself does not store.
                this.CurrentUserTasteProfileState = result;
            }
        }

        private async Task<TasteProfileState> OnSignedInUser()
        {
            if (this.SignInManager.CurrentUser == null)
            {
                // No current user after the sign-in requirement is met is stored as NoStore.
                this.CurrentUserTasteProfileState = TasteProfileState.NoStore;

                return this.CurrentUserTasteProfileState.Value;
            }

            var musicClient = this.MusicClientFactory.Create();

            ListResponse<Relationship> artistRelationShips = await musicClient.GetUserRelationshipsAsync(
                new List<RelationshipTypes>
                {
                    RelationshipTypes.UserLikesArtist
                },
                1,
                0).ConfigureAwait(false);

            if (artistRelationShips.Succeeded)
            {
                this._userTasteProfileCheckDate = ServerTime.DateTimeUtc;
                // A Result count of exactly 1 is read as a profile; any other count, including 0,
                // gives NoProfile.
                if (artistRelationShips.Result.Count == 1)
                {
                    this.CurrentUserTasteProfileState = TasteProfileState.HasProfile;
                }
                else
                {
                    this.CurrentUserTasteProfileState = TasteProfileState.NoProfile;
                }
            }
            else
            {
                // Unlike a declined sign-in, a failed request stores CheckFailed with a MinValue
                // date, so the next call checks again instead of reusing it.
                this.CurrentUserTasteProfileState = TasteProfileState.CheckFailed;
                this._userTasteProfileCheckDate = DateTime.MinValue;
            }

            return this.CurrentUserTasteProfileState.Value;
        }

    }
}

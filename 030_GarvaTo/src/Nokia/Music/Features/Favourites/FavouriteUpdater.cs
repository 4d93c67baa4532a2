/*
 * Tracks whether one artist is a user favourite, an auto favourite or not a favourite, by looking
 * it up in a shared favourite-artists cache, and exposes a command that toggles that state.
 * Initialise must run first: it records the artist and whether the cache was ready, and toggles
 * stay ignored when it was not. Removal goes through the cache directly and alerts at once.
 * Addition only asks the cache to add, and the AdditionSuccess or AdditionFailure handler finishes
 * it, then clears the in-progress flag and detaches itself. FavouriteActionInProgress keeps these
 * paths from overlapping.
 */
namespace Nokia.Music.Features.Favourites
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Nokia.Music.Features.Platform;
    using Nokia.Music.Features.Utilities;
    using Nokia.Music.Features.Utilities.DelegateCommand;
    using Nokia.Music.Features.Utilities.Logging;

    /// <summary>
    /// Manages favourite status updates for a given artist.
    /// </summary>
    public class FavouriteUpdater : NotifyPropertyChangedBase, IFavouriteUpdater
    {
        private readonly IFavouriteAlerter _alerter;
        private readonly IFavouriteArtistsCache _favouriteArtists;
        private string _artistId;
        private string _artistName;
        private bool _favouriteInProgress;
        private FavouriteType _favouriteType;
        /// <summary>
        /// The cache entry matched for this artist. It is null when none was found, after Clear,
        /// after a successful removal, or after an addition failure for this artist;
        /// RemoveUserFavourite works from it.
        /// </summary>
        private FavouriteArtistCacheItem _cacheFavourite;
        /// <summary>
        /// A snapshot of the cache's IsInitalized taken only in Initialise. If the cache was not
        /// ready then, every toggle is ignored until Initialise is called again.
        /// </summary>
        private bool _isInitialised;

        /// <summary>
        /// Initializes a new instance of the FavouriteUpdater class.
        /// </summary>
        /// <param name="favouriteArtists">The favourite artists.</param>
        /// <param name="dispatcher">The dispatcher.</param>
        /// <param name="alerter">The alerter.</param>
        public FavouriteUpdater(IFavouriteArtistsCache favouriteArtists, IDispatcher dispatcher, IFavouriteAlerter alerter)
            : base(dispatcher)
        {
            this.ToggleFavouriteCommand = new DelegateCommandAsync(this.OnToggleFavouriteCommand);

            // The dispatcher goes to the base class unchecked here; only the alerter and the cache
            // are null-checked.
            if (alerter == null)
            {
                throw new ArgumentNullException("alerter");
            }

            this._alerter = alerter;

            if (favouriteArtists == null)
            {
                throw new ArgumentNullException("favouriteArtists");
            }

            this._favouriteArtists = favouriteArtists;
        }

        /// <summary>
        /// Gets the toggle favourite command.
        /// </summary>
        public DelegateCommandAsync ToggleFavouriteCommand { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the favourite action is in progress.
        /// </summary>
        public bool FavouriteActionInProgress
        {
            get
            {
                return this._favouriteInProgress;
            }

            set
            {
                this.SetProperty(ref this._favouriteInProgress, value, "FavouriteActionInProgress");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this item is favourited or auto favourited.
        /// </summary>
        public bool IsFavourited
        {
            get
            {
                // NoFavourite, and any other value, give false.
                return this.FavouriteType == FavouriteType.AutoFavourite || this.FavouriteType == FavouriteType.UserFavourite;
            }
        }

        /// <summary>
        /// Gets or sets the favourite type.
        /// </summary>
        public FavouriteType FavouriteType
        {
            get
            {
                return this._favouriteType;
            }

            set
            {
                this.SetProperty(ref this._favouriteType, value, "FavouriteType");
            }
        }

        /// <summary>
        /// Gets the id of the artist we are managing favourites for.
        /// </summary>
        public string ArtistId
        {
            get { return this._artistId; }
        }

        /// <summary>
        /// Gets the name of the artist we are managing favourites for.
        /// </summary>
        public string ArtistName
        {
            get { return this._artistName; }
        }

        /// <summary>
        /// Gets or sets the last time that specific artist favourite status was changed.
        /// </summary>
        public static DateTime LastFavouriteActionTimestamp { get; protected set; }

        /// <summary>
        /// Initialises the favourite updater to represent the specified artist.
        /// </summary>
        /// <param name="artistId">The artist identifier.</param>
        /// <param name="artistName">The name of the artist.</param>
        public void Initialise(string artistId, string artistName)
        {
            // Set before the lookup so the toggle command is refused while state is reset;
            // UpdateButtonState clears it on every branch.
            this.FavouriteActionInProgress = true;
            this.FavouriteType = FavouriteType.NoFavourite;
            this._artistId = artistId;
            this._artistName = artistName;
            this._isInitialised = this._favouriteArtists.IsInitalized;
            this.UpdateButtonState();
        }

        /// <summary>
        /// Resolves the cache entry and FavouriteType for the current artist, then clears the
        /// in-progress flag whatever the outcome.
        /// </summary>
        private void UpdateButtonState()
        {
            if (this._favouriteArtists.IsInitalized)
            {
                Logger.Instance.WriteLog("FeatureCommon.FavouriteUpdater", "UpdateButtonState: artistId={0}, artistName={1}", this._artistId, this._artistName);

                // Id takes precedence: when an id is present the name is never consulted, even if
                // the id finds nothing. The id must match exactly, while the name match ignores
                // case, so name "Foo" finds an entry named "FOO".
                if (!string.IsNullOrEmpty(this._artistId))
                {
                    this._cacheFavourite = this._favouriteArtists.FirstOrDefault(x => x.Id == this._artistId);
                }
                else if (!string.IsNullOrEmpty(this._artistName))
                {
                    this._cacheFavourite = this._favouriteArtists.FirstOrDefault(x => string.Equals(x.Name, this._artistName, StringComparison.InvariantCultureIgnoreCase));
                }
                else
                {
                    // With neither id nor name, the type becomes NoFavourite but any previously
                    // held _cacheFavourite is left as it was.
                    this.FavouriteType = FavouriteType.NoFavourite;
                    this.FavouriteActionInProgress = false;
                    return;
                }

                if (this._cacheFavourite != null)
                {
                    // Deal with artists added explicitly by the user.
                    if (!this._cacheFavourite.IsAutoFavourite)
                    {
                        this.FavouriteType = FavouriteType.UserFavourite;
                    }
                    else
                    {
                        this.FavouriteType = FavouriteType.AutoFavourite;
                    }
                }
                else
                {
                    this.FavouriteType = FavouriteType.NoFavourite;
                }

                Logger.Instance.WriteLog("FeatureCommon.FavouriteUpdater", "UpdateButtonState: Setting FavouriteType={0}", this.FavouriteType);

                this.FavouriteActionInProgress = false;
            }
            else
            {
                // Cache not ready: FavouriteType keeps whatever it had, which after Initialise is
                // NoFavourite.
                this.FavouriteActionInProgress = false;
            }
        }

        /// <summary>
        /// Ignored when the cache is not ready, another action is pending, or Initialise ran before
        /// the cache was ready. Either favourite kind leads to removal; anything else leads to
        /// addition.
        /// </summary>
        private async Task OnToggleFavouriteCommand()
        {
            if (!this._favouriteArtists.IsInitalized
                || this.FavouriteActionInProgress
                || !this._isInitialised)
            {
                return;
            }

            this.FavouriteActionInProgress = true;

            // If the artist is currently favourited/auto-favourited
            if (this.FavouriteType == FavouriteType.UserFavourite || this.FavouriteType == FavouriteType.AutoFavourite)
            {
                await this.RemoveUserFavourite();
            }
            else
            {
                // If the artist is currently not favourited
                this._favouriteArtists.AdditionFailure -= this.FavouriteArtistsAdditionFailure;
                this._favouriteArtists.AdditionSuccess -= this.FavouriteArtistsAdditionSuccess;
                // Both handlers were detached just above, so each is attached at most once even if
                // an earlier addition never reported back.
                this._favouriteArtists.AdditionFailure += this.FavouriteArtistsAdditionFailure;
                this._favouriteArtists.AdditionSuccess += this.FavouriteArtistsAdditionSuccess;
                // Returns before the addition completes; the result arrives through the two
                // handlers.
                this.AddUserFavourite();
            }
        }

        /// <summary>
        /// Sets UserFavourite optimistically straight after asking the cache to add, by id when
        /// present, otherwise by name.
        /// </summary>
        private void AddUserFavourite()
        {
            if (this._favouriteArtists.IsInitalized)
            {
                if (!string.IsNullOrEmpty(this._artistId))
                {
                    this._favouriteArtists.AddByArtistId(this._artistId);
                    this.FavouriteType = FavouriteType.UserFavourite;
                }
                else if (!string.IsNullOrEmpty(this._artistName))
                {
                    this._favouriteArtists.AddByArtistName(this._artistName);
                    this.FavouriteType = FavouriteType.UserFavourite;
                }
                else
                {
                    // Neither id nor name: the type is not changed to UserFavourite, so the check
                    // below clears the flag immediately.
                    this._alerter.OnArtistNotFound();
                }
            }

            // Cleared here only when no addition was requested; otherwise the addition result
            // events clear it.
            if (this.FavouriteType != FavouriteType.UserFavourite)
            {
                this.FavouriteActionInProgress = false;
            }
        }

        /// <summary>
        /// If no entry is held, the lookup is re-run first. Only a visible entry is removed; when
        /// it is hidden or Remove returns false, the type stays and no alert is shown.
        /// </summary>
        private async Task RemoveUserFavourite()
        {
            if (this._cacheFavourite == null)
            {
                Logger.Instance.WriteLog(
                    "FeatureCommon.FavouriteUpdater",
                    "RemoveUserFavourite: cached favourite not found, artistId={0}, artistName={1}",
                    this._artistId,
                    this._artistName);

                this.UpdateButtonState();
            }

            if (this._cacheFavourite != null && this._cacheFavourite.Visible)
            {
                // Read before removal because _cacheFavourite is nulled next, and the value picks
                // which removal message is shown.
                bool autoFavourite = this._cacheFavourite.IsAutoFavourite;

                if (this._favouriteArtists.Remove(this._cacheFavourite))
                {
                    this._cacheFavourite = null;
                    // Must precede InvokeAlerter, which chooses the removal message from the
                    // current FavouriteType.
                    this.FavouriteType = FavouriteType.NoFavourite;
                    await this.InvokeAlerter(autoFavourite);
                }
            }

            // Cleared only after the alert is awaited, so a second toggle during the alert is
            // refused.
            this.FavouriteActionInProgress = false;
        }

        /// <summary>
        /// Clears the artist this updater represents.
        /// </summary>
        public void Clear()
        {
            // Neither _isInitialised nor the in-progress flag is reset, and handlers stay
            // attached. Afterwards IsInitialisedFor matches only a null id and null name.
            this._artistId = null;
            this._artistName = null;
            this.FavouriteType = FavouriteType.NoFavourite;
            this._cacheFavourite = null;
        }

        /// <summary>
        /// Only an item matching this artist by exact id or case-insensitive name is stored and
        /// alerted; any other item still ends the pending state and detaches both handlers.
        /// </summary>
        private async void FavouriteArtistsAdditionSuccess(object sender, FavouriteSuccessEventArgs args)
        {
            Logger.Instance.WriteLog("FavouriteUpdater", "FavouriteArtistsAdditionSuccess: '{0}'", args.CacheItem.Name);

            // Any result ends the pending addition, as the handlers detach below.
            this.FavouriteActionInProgress = false;

            if (args.CacheItem.Id == this._artistId || string.Equals(args.CacheItem.Name, this._artistName, StringComparison.InvariantCultureIgnoreCase))
            {
                this._cacheFavourite = args.CacheItem;
                // FavouriteType is still the UserFavourite set by AddUserFavourite, so this shows
                // the added message or the approval prompt; the flag passed in only matters for
                // NoFavourite.
                await this.InvokeAlerter(this._cacheFavourite.IsAutoFavourite);
            }

            // Detached after the alert completes, so later cache events no longer reach this
            // updater until the next addition attaches them again.
            this._favouriteArtists.AdditionFailure -= this.FavouriteArtistsAdditionFailure;
            this._favouriteArtists.AdditionSuccess -= this.FavouriteArtistsAdditionSuccess;
        }

        private void FavouriteArtistsAdditionFailure(object sender, FavouriteFailureEventArgs args)
        {
            Logger.Instance.WriteLog("FavouriteUpdater", "FavouriteArtistsAdditionFailure: '{0}'", args.CacheItem.Name);

            this.FavouriteActionInProgress = false;

            // Failure points other than these three leave the optimistic state as it is.
            if (args.FailurePoint == FavouriteFailurePointEnum.Service
                || args.FailurePoint == FavouriteFailurePointEnum.Catalogue
                || args.FailurePoint == FavouriteFailurePointEnum.LimitedInternet)
            {
                // Since we are editing the FavouriteType we should act only on the object the Favourite Updater belongs to.
                if (args.CacheItem.Id == this._artistId || string.Equals(args.CacheItem.Name, this._artistName, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Undoes the optimistic UserFavourite set when the addition was requested.
                    this.FavouriteType = FavouriteType.NoFavourite;
                    this._cacheFavourite = null;

                    // Catalogue maps to the not-found alert, LimitedInternet to the
                    // limited-network alert, and Service to the service-error alert.
                    if (args.FailurePoint == FavouriteFailurePointEnum.Catalogue)
                    {
                        this._alerter.OnArtistNotFound();
                        Logger.Instance.WriteLog("FavouriteUpdater", "FavouriteArtistsAdditionFailure: artist not found in catalogue");
                    }
                    else if (args.FailurePoint == FavouriteFailurePointEnum.LimitedInternet)
                    {
                        this._alerter.OnLimitedNetworkError();
                        Logger.Instance.WriteLog("FavouriteUpdater", "FavouriteArtistsAdditionFailure: limited internet connection");
                    }
                    else
                    {
                        this._alerter.OnServiceError();
                        Logger.Instance.WriteLog("FavouriteUpdater", "FavouriteArtistsAdditionFailure: service error");
                    }
                }
            }

            this._favouriteArtists.AdditionFailure -= this.FavouriteArtistsAdditionFailure;
            this._favouriteArtists.AdditionSuccess -= this.FavouriteArtistsAdditionSuccess;
        }

        /// <summary>
        /// Chooses the message from the current FavouriteType. NoFavourite shows a removal whose
        /// kind depends on autoFavourite; UserFavourite shows the added message unless the alerter
        /// asks for an approval prompt. AutoFavourite shows nothing, yet the timestamp is still
        /// updated.
        /// </summary>
        private async Task InvokeAlerter(bool autoFavourite)
        {
            Logger.Instance.WriteLog("FavouriteUpdater", "InvokeAlerter: '{0}' {1}", this._artistName, this.FavouriteType);

            switch (this.FavouriteType)
            {
                case FavouriteType.NoFavourite:
                {
                    if (autoFavourite)
                    {
                        this._alerter.ShowArtistFavouriteChange(this._artistName, ArtistRelationshipChangeType.AutoFavouriteRemoved);
                    }
                    else
                    {
                        this._alerter.ShowArtistFavouriteChange(this._artistName, ArtistRelationshipChangeType.FavouriteRemoved);
                    }
                    break;
                }

                case FavouriteType.UserFavourite:
                {
                    // Awaiting first means the approval prompt replaces the added message rather
                    // than following it.
                    if (!await this._alerter.NeedToShowApprovalPrompt())
                    {
                        this._alerter.ShowArtistFavouriteChange(this._artistName, ArtistRelationshipChangeType.FavouriteAdded);
                    }
                    else
                    {
                        await this._alerter.CheckShowApprovalPrompt(this._artistName);
                    }
                    break;
                }
            }

            // Static, so it records the last change made by any updater instance, in UTC.
            LastFavouriteActionTimestamp = DateTime.UtcNow;
        }

        /// <summary>
        /// Determines whether the updater has been initialised for the specified artist.
        /// </summary>
        /// <param name="artistId">The artist identifier.</param>
        /// <param name="artistName">The name of the artist.</param>
        /// <returns><c>true</c> if initialised for the artist; otherwise, <c>false</c>.</returns>
        public bool IsInitialisedFor(string artistId, string artistName)
        {
            // Compares id and name with ordinal equality, unlike the lookup, which ignores case in
            // names; both must match the values given to Initialise.
            return this._isInitialised && this._artistId == artistId && this._artistName == artistName;
        }
    }
}

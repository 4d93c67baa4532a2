using Nokia.Entertainment.Music.Client.Models.Account;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.Configuration;
using Nokia.Entertainment.Music.Client.Models.Errors;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Entertainment.Music.Client.Models.Radio.Offline;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Account.Entitlements;
using Nokia.Music.Features.Errors;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Private.Types;
using System;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.Models.Radio
{
    using Playlists = Nokia.Music.Features.Playlists;

    /// <summary>
    /// Class representing a generic radio playback implementation, from which
    /// any radio playlist will inherit from.
    /// </summary>
    internal abstract class RadioPlaylistProviderBase : InitialisableLockBase, IPlaylistProvider
    {
        private RadioStation _radioStation;
        private SeedCollection _seedCollection;

        /// <summary>
        /// Initializes a new instance of the RadioPlaylistProviderBase class
        /// </summary>
        /// <param name="dispatch">Dispatcher.</param>
        protected RadioPlaylistProviderBase(IDispatcher dispatch)
            : base(dispatch)
        {
        }

        [Inject]
        public IRadioDataContext RadioDataContext { protected get; set; }

        [Inject]
        public ISettingsService SettingsService { private get; set; }

        [Inject]
        public IOfflineRadioStationProvider OfflineRadioStationProvider { protected get; set; }

        [Inject]
        public IApplicationConfiguration ApplicationConfiguration { protected get; set; }

        [Inject]
        public IExceptionLogger ExceptionLog { protected get; set; }

        [Inject]
        public IUserEntitlements UserEntitlements { protected get; set; }

        [Inject]
        public IOfflineFileStore OfflineFileStore { protected get; set; }

        [Inject]
        public IUserEntitlementFailureHandler UserEntitlementFailureHandler { protected get; set; }

        /// <summary>
        /// Gets or sets the underlying radio station
        /// </summary>
        public RadioStation RadioStation
        {
            get
            {
                return _radioStation;
            }
            set
            {
                // A second non-null assignment throws; assigning null is ignored and leaves the
                // property unset, so a later non-null value can still be assigned.
                if (_radioStation != null)
                {
                    throw new InvalidOperationException("Should only be assigned once");
                }

                if (value != null)
                {
                    _radioStation = value;

                    // The last-played update runs on a background dispatch and is not awaited, so
                    // the setter returns before the station is saved and any failure there does
                    // not reach the caller.
                    Dispatch.ToBackground(async () =>
                    {
                        await AssumeWeAreAboutToPlay();
                    });
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether a previous item is available to play.
        /// </summary>
        public bool HasPrevious
        {
            get
            {
                // Radio only moves forward, so a previous item is never offered and PreviousAsync
                // always yields null.
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether a skip instruction can be
        /// ignored by the client.
        /// </summary>
        public bool IsSkipRestricted
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating this provider can shuffle.
        /// </summary>
        public bool CanShuffle
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is shuffled. Attempting to set this value on a provider
        /// that does not support it (CanShuffle = false), has no effect.
        /// </summary>
        public bool IsShuffled
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets a value indicating this provider can repeat.
        /// </summary>
        public bool CanRepeat
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is repeating. Attempting to set this value on a provider
        /// that does not support it (CanShuffle = false), has no effect.
        /// </summary>
        public bool IsRepeating
        {
            // Always reports repeating even though CanRepeat is false; setting the value has no
            // effect.
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets the error that prevented us from supplying a playlist. Should be
        /// GarvaToErrorState.None if no error.
        /// </summary>
        public GarvaToErrorState ErrorState
        {
            get
            {
                return GarvaToErrorState.None;
            }
        }

        /// <summary>
        /// Refreshes the playlist - acheived by re-fetching data over the network.
        /// </summary>
        /// <returns>Task for refreshing the playlist.</returns>
        public Task RefreshAsync()
        {
            return TaskUtility.NoOperation();
        }

        /// <summary>
        /// Gets the previous item to be played.
        /// </summary>
        /// <returns>Task for fetching the previous item to be played.</returns>
        public Task<IPlaylistItem> PreviousAsync()
        {
            return Task.FromResult<IPlaylistItem>(null);
        }

        /// <summary>
        /// Gets the Seeds for this playable item - this playlist represents a track radio.
        /// </summary>
        public SeedCollection Seeds
        {
            get
            {
                // Built lazily from the station and cached; reading this before RadioStation is
                // assigned dereferences null, and the cache is never rebuilt because the station
                // can only be assigned once.
                return _seedCollection ?? (_seedCollection = RadioStation.ToSeedCollection());
            }
        }

        /// <summary>
        /// Gets a value indicating whether each item is played individually.
        /// </summary>
        public virtual bool IsStreamingPlaylist
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the current id.
        /// </summary>
        public int Id
        {
            get
            {
                // Falls back to -1 while no station is assigned.
                if (RadioStation != null)
                {
                    return RadioStation.Id;
                }

                return -1;
            }
        }

        /// <summary>
        /// Event handler for after player state changer, so there is a chance to lazy load information.
        /// </summary>
        public void Reset()
        {
        }

        /// <summary>
        /// Gets the playlist name - to be used in the "Playing..." area of the UI.
        /// </summary>
        public string Name
        {
            get
            {
                // Falls back to an empty name while no station is assigned.
                if (RadioStation != null)
                {
                    return RadioStation.Name;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the current playlist item.
        /// </summary>
        /// <returns>Task for getting current playlist item.</returns>
        public abstract Task<IPlaylistItem> CurrentAsync();

        /// <summary>
        /// Gets the next playlist item.
        /// </summary>
        /// <returns>Task for getting next playlist item.</returns>
        public abstract Task<IPlaylistItem> NextAsync();

        /// <summary>
        /// Gets an unique identifier for the playlist session.
        /// </summary>
        public abstract string SessionId { get; }

        /// <summary>
        /// Gets a value indicating whether there is a next item to play.
        /// </summary>
        public abstract bool HasNext { get; }

        private async Task AssumeWeAreAboutToPlay()
        {
            // The station is stamped and saved as soon as it is assigned, on the assumption that
            // playback follows, so a station assigned but never played still gets a new
            // last-played time.
            _radioStation.LastPlayed = ServerTime.UtcNow;
            await RadioDataContext.UpdateRadioStation(_radioStation);
        }

        /// <summary>
        /// Runs the supplied check once and, when it fails, notifies the failure handler before
        /// returning false, so callers only need to test the result.
        /// </summary>
        protected bool Entitled(Func<bool> entitlementCheck)
        {
            var hasEntitlement = entitlementCheck();

            if (!hasEntitlement)
            {
                EntitlementFailure();
            }

            return hasEntitlement;
        }

        /// <summary>
        /// Each station type supplies the entitlement it requires; it is passed to Entitled rather
        /// than called directly so that a failure is reported.
        /// </summary>
        protected abstract bool Entitlement();

        protected void EntitlementFailure()
        {
            UserEntitlementFailureHandler.EntitlementFailure();
        }
    }
}

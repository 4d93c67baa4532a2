/*
 * Turns player events and thumb actions into user-history events and queues them for upload.
 * InitialiseCore subscribes to the player's skip, play, pause and completion events and creates
 * the batcher; every handler except pause, and every thumb method, funnels into ScrobblePlayEvent.
 * That method checks consent and reads the session id on the calling thread. Then, on a background
 * dispatch, it drops repeats of the last action and item, refreshes the location, builds a
 * UserEvent and adds it to the batcher. The last action, last item and last location are fields
 * shared between the event handlers and that background work.
 */
namespace Nokia.Entertainment.Music.Client.Models.Scrobbling
{
    using System;
    using System.Threading.Tasks;
    using Nokia.Entertainment.Music.Client.Models.Analytics;
    using Nokia.Entertainment.Music.Client.Models.Application;
    using Nokia.Entertainment.Music.Client.Models.GeoLocation;
    using Nokia.Entertainment.Music.Client.Models.MyMusic;
    using Nokia.Entertainment.Music.Client.Models.Player;
    using Nokia.Entertainment.Music.Client.Models.Radio;
    using Nokia.Entertainment.Music.Client.Models.Radio.Offline;
    using Nokia.Entertainment.Music.Client.Models.Settings;
    using Nokia.Music;
    using Nokia.Music.Features.Platform;
    using Nokia.Music.Features.Player;
    using IPlayer = Nokia.Entertainment.Music.Client.Models.Player.IPlayer;
    using Nokia.Music.Features.Playlists;
    using Nokia.Music.Features.Utilities;
    using Nokia.Music.Private.Serialisation;
    using Nokia.Music.Types;

    public sealed class Scrobbler : InitialisableLockBase, IScrobbler
    {
        /// <summary>
        /// Together with _lastPlaylistItem, this is the key used to drop a repeated event: a second
        /// identical action on the same item is ignored unless something else, such as a pause, has
        /// changed this value in between.
        /// </summary>
        private UserEventAction _lastAction;
        /// <summary>
        /// Refreshed before each recorded event and copied into the event's Location by
        /// CreateUserHistoryItem, which reads it from here rather than taking it as an argument.
        /// </summary>
        private Location _lastKnownLocation;
        private IPlaylistItem _lastPlaylistItem;
        /// <summary>
        /// Created in InitialiseCore and null until then, which ThumbCore checks for.
        /// </summary>
        private IUserHistoryBatcher _userHistoryBatcher;

        [Inject]
        internal IPlayer Player { private get; set; }

        [Inject]
        public ISerialiser Serialiser { private get; set; }

        [Inject]
        public IMusicClient MusicClient { private get; set; }

        [Inject]
        internal IDeviceIdentifier DeviceIdentifier { private get; set; }

        [Inject]
        internal IVersionModel VersionModel { private get; set; }

        [Inject]
        internal IUserId UserId { private get; set; }

        [Inject]
        internal ILocationProvider LocationProvider { private get; set; }

        [Inject]
        internal IApplicationSettingsTablet ApplicationSettingsTablet { private get; set; }

        public Scrobbler(IDispatcher dispatch)
            : base(dispatch)
        {
        }

        /// <summary>
        /// The most recent event built, replaced each time an event passes the repeat check.
        /// </summary>
        internal UserEvent UserHistoryItem { get; private set; }

        /// <summary>
        /// Sends the Like (Thumb Up) flag for the track being played
        /// </summary>
        public void Like()
        {
            this.ThumbCore(UserEventAction.Like);
        }

        /// <summary>
        /// Sends the Unlike flag for the track being played
        /// </summary>
        public void Unlike()
        {
            this.ThumbCore(UserEventAction.Unlike);
        }

        /// <summary>
        /// Sends the Dislike (Thumb Down) flag for the track being played
        /// </summary>
        public void Dislike()
        {
            this.ThumbCore(UserEventAction.Dislike);
        }

        /// <summary>
        /// Sends the Undislike flag for the track being played
        /// </summary>
        public void Undislike()
        {
            this.ThumbCore(UserEventAction.Undislike);
        }

        private void Player_Playing(IPlaylistItem currentPlaylistItem, TimeSpan playPos)
        {
            this.ScrobblePlayEvent(UserEventAction.Play, currentPlaylistItem, playPos, true);
        }

        /// <summary>
        /// Only records the pause, so that resuming the same item counts as a new Play instead of a
        /// repeat; no event is sent for the pause itself.
        /// </summary>
        private void Player_Paused(IPlaylistItem currentPlaylistItem, TimeSpan playPos)
        {
            this._lastAction = UserEventAction.Pause;
        }

        private void PlayerOnSkippedBackwards(IPlaylistItem currentPlaylistItem, TimeSpan playPos)
        {
            this.ScrobblePlayEvent(UserEventAction.SkipPrev, currentPlaylistItem, playPos, true);
        }

        private void PlayerOnSkippedForwards(IPlaylistItem previousPlaylistItem, TimeSpan playPos)
        {
            this.ScrobblePlayEvent(UserEventAction.Skip, previousPlaylistItem, playPos, true);
        }

        private void PlayerOnCompleted(IPlaylistItem currentPlaylistItem, TimeSpan playPos)
        {
            this.ScrobblePlayEvent(UserEventAction.Complete, currentPlaylistItem, playPos, true);
        }

        /// <summary>
        /// Common path for all recorded events. When requireUserConsent is true and music analytics
        /// is off, nothing is sent; thumb actions pass false so they are recorded regardless. The
        /// repeat check, location lookup and batching all run later on the background dispatcher,
        /// so this call returns before the event is queued.
        /// </summary>
        private void ScrobblePlayEvent(UserEventAction action, IPlaylistItem playlistItem, TimeSpan playPos, bool requireUserConsent)
        {
            if (requireUserConsent && !this.ApplicationSettingsTablet.MusicAnalyticsEnabled)
            {
                return;
            }

            // Read here, before the background hop, so the event gets the session of the provider
            // that is current when the player raises the event, not when the background work runs.
            string sessionId = this.Player.CurrentPlaylistProvider == null ? null : this.Player.CurrentPlaylistProvider.SessionId;

            this.Dispatch.ToBackground(async () =>
                {
                    if (playlistItem != null)
                    {
                        // Example: Play A followed by Play A sends one event, but Play A, Pause,
                        // Play A sends two, because Player_Paused changed _lastAction in between.
                        // Like A tapped twice also sends only one.
                        if (!(this._lastAction == action && this._lastPlaylistItem == playlistItem))
                        {
                            this._lastAction = action;
                            this._lastPlaylistItem = playlistItem;
                            // Awaited before the event is built, since CreateUserHistoryItem takes
                            // the location from _lastKnownLocation.
                            this._lastKnownLocation = await this.LocationProvider.GetGeopositionAsync();
                            // The position is truncated to whole seconds, e.g. 83.9 s becomes an
                            // offset of 83.
                            this.UserHistoryItem = this.CreateUserHistoryItem(action, sessionId, playlistItem, (int)playPos.TotalSeconds);
                            this._userHistoryBatcher.AddUserHistory(this.UserId.Id, this.UserHistoryItem, true);
                        }
                    }
                }); 
        }

        private UserEvent CreateUserHistoryItem(UserEventAction action, string sessionId, IPlaylistItem playlistItem, int playPos)
        {
            // Example: with music analytics off, a Dislike still reaches here because it skips the
            // consent check, and it gets Private visibility. Play events only get here when
            // analytics was on at the check.
            return new UserEvent 
                       {
                           DeviceId = this.DeviceIdentifier.DeviceId,
                           Action = action,
                           ClientType = UserEventClientType.Other,
                           ClientVersion = this.VersionModel.PackageVersion.ToString(),
                           DateTime = ServerTime.UtcNow,
                           Location = this._lastKnownLocation,
                           Mix = this.GetCurrentMix(),
                           Product = this.CreateProductFromPlaylistItem(playlistItem),
                           Target = UserEventTarget.Product,
                           Offset = playPos,
                           DeviceModel = this.DeviceIdentifier.FriendlyDeviceName,
                           Visibility = this.ApplicationSettingsTablet.MusicAnalyticsEnabled ? UserEventVisibility.Public : UserEventVisibility.Private,
                           SessionId = sessionId
                       };
        }

        /// <summary>
        /// An item with a store id becomes a product referenced by that id, unless it is a local My
        /// Music item. Local items, and items without a store id, are described by artist, title,
        /// duration, genre and album instead. A null item yields an empty Product.
        /// </summary>
        private Product CreateProductFromPlaylistItem(IPlaylistItem playlistItem)
        {
            var product = new Product();

            if (playlistItem != null)
            {
                if (!string.IsNullOrEmpty(playlistItem.StoreId) && !(playlistItem is ObservableMyMusicLocalPlaylistItem))
                {
                    product = Product.FromRadioMetadata(playlistItem.StoreId);
                }
                else
                {
                    product = Product.FromTrackMetadata(playlistItem.ArtistName, playlistItem.Name, playlistItem.Duration, playlistItem.GenreName, playlistItem.AlbumName);

                    // need to null this out because if it is set to a default product, it prevents the TakenFrom details from being applied
                    product.TakenFrom = null;
                }
            }

            return product;
        }

        /// <summary>
        /// Only radio playlist providers with a station and type data fill the mix: custom stations
        /// contribute their seeds, other stations their type data as the mix id. Anything else,
        /// including no provider at all, yields an empty Mix.
        /// </summary>
        private Mix GetCurrentMix()
        {
            var mix = new Mix();

            if (this.Player.CurrentPlaylistProvider != null)
            {
                var provider = this.Player.CurrentPlaylistProvider as RadioPlaylistProviderBase;
                if (provider != null && provider.RadioStation != null && provider.RadioStation.TypeData != null)
                {
                    // Offline radio
                    if (provider.RadioStation.StationType == RadioStationKind.CustomRadio)
                    {
                        mix.Seeds = provider.RadioStation.ToSeedCollection();
                    }
                    else
                    {
                        // Online radio
                        mix.Id = provider.RadioStation.TypeData;
                    }                    
                }
            }

            return mix;
        }

        /// <summary>
        /// Must complete before events are recorded: it hooks the five player events and creates
        /// the batcher that ScrobblePlayEvent adds to. It completes at once with true.
        /// </summary>
        protected override Task<bool> InitialiseCore()
        {
            this.Player.SkippedForwards += this.PlayerOnSkippedForwards;
            this.Player.SkippedBackwards += this.PlayerOnSkippedBackwards;
            this.Player.Playing += this.Player_Playing;
            this.Player.Paused += this.Player_Paused;
            this.Player.Completed += this.PlayerOnCompleted;

            this._userHistoryBatcher = new UserHistoryBatcher(this.MusicClient, this.Serialiser);

            return TaskUtility.NoOperation(true);
        }

        /// <summary>
        /// Takes the item and position current at the moment of the tap and passes false for
        /// consent, so thumbs are sent even with music analytics off.
        /// </summary>
        private void ThumbCore(UserEventAction eventType)
        {
            IPlaylistItem item = this.Player.CurrentPlaylistItem;

            // A thumb action with nothing playing, or before initialisation, is dropped silently.
            if (item != null && this._userHistoryBatcher != null)
            {
                this.ScrobblePlayEvent(eventType, item, this.Player.PlayPosition, false);
            }
        }
    }
}

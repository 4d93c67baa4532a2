using Nokia.Music.Features.Analytics;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Playables;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Types;
using System;

namespace Nokia.Music.Features.Thumbs
{    
    /// <summary>
    /// A model used to handle the state of a set of thumbs up / down stars.
    /// </summary>
    public class ThumbsModel : Cirrious.MvvmCross.ViewModels.MvxNotifyPropertyChanged, IThumbs
    {
        private readonly IPlayer _player;
        private readonly Environment.ICurrentStoreConfiguration _config;
        private readonly IAnalyticsEngine _analyticsEngine;

        /// <summary>
        /// Starting empty makes the first non-empty song id always count as a new track.
        /// </summary>
        private string _lastSongId = string.Empty;
        private ThumbState _thumbState;

        /// <summary>
        /// Initializes a new instance of the <see cref="ThumbsModel"/> class.
        /// </summary>
        /// <param name="player">The player containing details of the active track.</param>
        /// <param name="config">The current store configuration to read whether the current device\store\language supports thumbs.</param>
        /// <param name="analyticsEngine">The analytics engine for submitting events when the state changes.</param>
        public ThumbsModel(IPlayer player, Environment.ICurrentStoreConfiguration config, IAnalyticsEngine analyticsEngine)
        {
            _player = player;
            _config = config;
            _analyticsEngine = analyticsEngine;
            _player.PlayerDetailsChanged += OnPlayerDetailsChanged;
        }

        /// <summary>
        /// Gets the thumb state.
        /// </summary>
        public ThumbState ThumbState 
        {
            get
            {
                return _thumbState;
            }

            private set
            {
                // Assigning the current state raises no notification.
                if (!Equals(_thumbState, value))
                {
                    _thumbState = value;
                    RaisePropertyChanged(() => ThumbState);
                }
            }
        }

        /// <summary>
        /// The up thumb has been been pressed.
        /// </summary>
        public void Up()
        {
            // Pressing the active thumb again clears it. Pressing Up while Down is set moves
            // straight to Up and sends only a like event, with no undislike.
            if (this.ThumbState == ThumbState.Liked)
            {
                this.ThumbState = ThumbState.Neutral;
                OnThumbChange(ThumbAction.Unlike);
                Logger.Info(this, "ThumbsModel - Unliked");
            }
            else
            {
                this.ThumbState = ThumbState.Liked;
                OnThumbChange(ThumbAction.Like);
                Logger.Info(this, "ThumbsModel - Liked");
            }
        }

        /// <summary>
        /// The down thumb has been pressed.
        /// </summary>
        public void Down()
        {
            // Mirrors Up: Down while Up is set sends only a dislike event.
            if (this.ThumbState == ThumbState.Disliked)
            {
                this.ThumbState = ThumbState.Neutral;
                OnThumbChange(ThumbAction.Undislike);
                Logger.Info(this, "ThumbsModel - Undisliked");
            }
            else
            {
                this.ThumbState = ThumbState.Disliked;
                OnThumbChange(ThumbAction.Dislike);
                Logger.Info(this, "ThumbsModel - Disliked");
            }
        }

        /// <summary>
        /// Sends the analytics event to the event engine.
        /// </summary>
        /// <param name="thumbAction">The thumb action this event represents.</param>
        private void OnThumbChange(ThumbAction thumbAction)
        {
            // The event reflects the player at the moment of the press.
            UserEvent userEvent = new UserEvent
            {
                Action = (UserEventAction)thumbAction,
                Mix = BuildMix(),
                Product = this.CreateProductFromplayerDetails(_player.PlayerDetails),
                Offset = (int)_player.PlayerDetails.PlayPosition.TotalSeconds,
                Target = UserEventTarget.Track,
                Priority = Private.Types.PrivatePartials.EventPriority.Secondary,
                PlaySessionId = _player.PlayerDetails.PlaySessionId
            };

            this._analyticsEngine.Process(userEvent);
        }

        /// <summary>
        /// Builds the mix from a playable object.
        /// </summary>
        /// <returns>The mix object, with seed information if a radio stream is playing.</returns>
        private Music.Types.Mix BuildMix()
        {
            // Only radio playables fill IsOffline and Seeds; any other playable yields an empty
            // Mix.
            RadioPlayable radioPlayable = _player.CurrentPlayable as RadioPlayable;
            Music.Types.Mix mix = new Music.Types.Mix();
            if (radioPlayable != null)
            {
                mix.IsOffline = !radioPlayable.IsStreaming;
                mix.Seeds = radioPlayable.Data;
            }

            return mix;
        }

        /// <summary>
        /// Creates playable property it can from the player.
        /// </summary>
        /// <param name="playerDetails">The player details to create the product from.</param>
        /// <returns>The product representing the track being played.</returns>
        private Product CreateProductFromplayerDetails(IPlayerDetailsBase playerDetails)
        {
            Product product = new Product();

            if (playerDetails != null)
            {
                // A song id means radio metadata. Without one, the product is built from the
                // track's own fields and sent with no TakenFrom.
                if (!string.IsNullOrEmpty(playerDetails.SongId))
                {
                    product = Product.FromRadioMetadata(playerDetails.SongId);
                }
                else
                {
                    product = Product.FromTrackMetadata(playerDetails.ArtistName, playerDetails.SongName, playerDetails.Duration, playerDetails.GenreName, playerDetails.AlbumName);

                    product.TakenFrom = null;
                }
            }

            return product;
        }

        /// <summary>
        /// Handler that is fired when the player details changes.
        /// </summary>
        /// <param name="playerDetails">The new player details.</param>
        private void OnPlayerDetailsChanged(IPlayerDetails playerDetails)
        {
            // The state resets only for a new non-empty song id, compared ignoring case. Further
            // updates for the same track, or ones with no song id, keep the current thumb.
            if (!string.IsNullOrEmpty(playerDetails.SongId) && !_lastSongId.Equals(playerDetails.SongId, StringComparison.OrdinalIgnoreCase))
            {
                _lastSongId = playerDetails.SongId;
                this.ResetThumbState();
            }
        }

        /// <summary>
        /// Resets the current thumb state.
        /// </summary>
        protected void ResetThumbState()
        {
            this.ThumbState = ThumbState.Neutral;
        }

        public bool ShowThumbs
        {
            get 
            { 
                // Read from the store configuration on every access, with no change notification
                // raised here.
                return _config.IsTrackThumbsEnabled; 
            }
        }
    }
}

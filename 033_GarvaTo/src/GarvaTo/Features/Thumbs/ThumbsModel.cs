/*
 * Keeps a like or dislike state for the playing track and sends one analytics user event each time
 * Up or Down changes it. The constructor subscribes to the player's details-changed event, and a
 * new non-empty song id resets the state to Undefined. Each event carries a mix from the current
 * radio playable, a product built from the player details, the play position in whole seconds and
 * the play session id.
 */
using GarvaTo.Features.Analytics;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Player;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Types;
using Cirrious.MvvmCross.ViewModels;
using Nokia.Music.Private.Types.PrivatePartials;

namespace GarvaTo.Features.Thumbs
{
    public class ThumbsModel : MvxNotifyPropertyChanged,IThumbs
    {
        private readonly IPlayer _player;
        private readonly ICurrentStoreConfiguration _config;
        private readonly IAnalyticsEngine _analyticsEngine;
        private ThumbState _thumbState;
        /// <summary>
        /// Because this starts empty, the first non-empty song id always triggers a reset, and
        /// empty ids never do.
        /// </summary>
        private string _lastSongId = string.Empty;

        public ThumbsModel(
            IPlayer player, 
            ICurrentStoreConfiguration config, 
            IAnalyticsEngine analyticsEngine)
        {
            _player = player;
            _config = config;
            _analyticsEngine = analyticsEngine;
            // Subscribing here keeps the reset on song change working with no further calls from
            // the caller.
            _player.PlayerDetailsChanged += OnPlayerDetailsChanged;
        }
        
        public ThumbState ThumbState
        {
            get 
            { 
                return _thumbState;
            }
            
            private set
            {
                // A change notification is raised only when the value differs, so resetting a
                // state that is already Undefined notifies no one.
                if (!Equals(_thumbState, value))
                {
                    _thumbState = value;
                    RaisePropertyChanged(() => ThumbState);
                }
            }
        }

        /// <summary>
        /// Liked goes to Undefined and sends Unlove. Undefined or Disliked goes to Liked and sends
        /// Love, so pressing up on a disliked track sends Love with no UnBan.
        /// </summary>
        public void Up()
        {
            if (ThumbState == ThumbState.Liked)
            {
                ThumbState = ThumbState.Undefined;
                OnThumbChange(ThumbAction.Unlove);
                Logger.Info(this, "ThumbsModel - Unliked");
            }
            else
            {
                ThumbState = ThumbState.Liked;
                OnThumbChange(ThumbAction.Love);
                Logger.Info(this, "ThumbsModel - Liked");
            }
            
        }

        /// <summary>
        /// Mirrors Up: Disliked goes to Undefined with UnBan, and any other state goes to Disliked
        /// with Ban.
        /// </summary>
        public void Down()
        {
            if (ThumbState == ThumbState.Disliked)
            {
                ThumbState = ThumbState.Undefined;
                OnThumbChange(ThumbAction.UnBan);
                Logger.Info(this, "ThumbsModel - Undisliked");
            }
            else
            {
                ThumbState = ThumbState.Disliked;
                OnThumbChange(ThumbAction.Ban);
                Logger.Info(this, "ThumbsModel - Disliked");
            }
        }

        /// <summary>
        /// The state is set before the event is built. Offset drops the fraction, so 95.7 seconds
        /// is sent as 95.
        /// </summary>
        private void OnThumbChange(ThumbAction thumbAction)
        {
            var e = new UserEvent
                {
                    Action = thumbAction,
                    Mix = BuildMix(),
                    Product = CreateProductFromplayerDetails(_player.PlayerDetails),
                    Offset = (int)_player.PlayerDetails.PlayPosition.TotalSeconds,
                    Target = UserEventTarget.Element,
                    Priority = EventPriority.Immediate,
                    PlaySessionId = _player.PlayerDetails.PlaySessionId
                };
            
            _analyticsEngine.Process(e);
        }
        
        #region helpers

        /// <summary>
        /// A playable that is not radio gives an empty Mix. For radio, IsOffline is the inverse of
        /// IsStreaming.
        /// </summary>
        private Mix BuildMix()
        {
            var mix = new Mix();
            if (_player.CurrentPlayable is Playables.RadioPlayable)
            {
                var radioPlayable = _player.CurrentPlayable as Playables.RadioPlayable;
                if (radioPlayable != null)
                {
                    mix.IsOffline = !radioPlayable.IsStreaming;
                    mix.Seeds = radioPlayable.Data;
                }
            }
            return mix;
        }
        
        /// <summary>
        /// Null details give a default Product. A song id takes precedence; without one, the
        /// product is built from track metadata and TakenFrom is cleared.
        /// </summary>
        private Product CreateProductFromplayerDetails(IPlayerDetails playerDetails)
        {
            var product = new Product();

            if (playerDetails != null)
            {
                if (!string.IsNullOrEmpty(playerDetails.SongId))
                {
                    product = Product.FromRadioMetadata(playerDetails.SongId);
                }
                else
                {
                    product = Product.FromTrackMetadata(
                        playerDetails.ArtistName,
                        playerDetails.SongName,
                        playerDetails.Duration,
                        playerDetails.GenreName,
                        playerDetails.AlbumName);
                    product.TakenFrom = null;
                }
            }

            return product;
        }
        
        private void OnPlayerDetailsChanged(IPlayerDetails playerDetails)
        {
            // Changes with no song id, or with the same id differing only in letter case, keep the
            // current thumb state.
            if (!string.IsNullOrEmpty(playerDetails.SongId)
                && !_lastSongId.Equals(playerDetails.SongId, System.StringComparison.OrdinalIgnoreCase))
            {
                _lastSongId = playerDetails.SongId;
                ResetThumbState();
            }
        }

        protected void ResetThumbState()
        {
            ThumbState = ThumbState.Undefined;
        }

        #endregion
        
        public bool ShowThumbs
        {
            get { return _config.IsTrackThumbsEnabled; }
        }
    }
}

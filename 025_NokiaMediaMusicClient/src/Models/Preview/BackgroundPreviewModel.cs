using Microsoft.Phone.BackgroundAudio;
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.MusicClient.Models.Playback;
using Nokia.Media.MusicClient.Models.Radio.Data;
using Nokia.Media.MusicClient.Models.Radio.FullLengthClip;
using Nokia.Media.MusicClient.Models.InitiatePlayback;
using Nokia.Media.MusicClient.Models.Radio.Player;
using Nokia.Media.MusicClient.ViewModels.Store;
using Nokia.Music;
using Nokia.Music.Types;
using Nokia.Service.Media.Types.Radio;
using Nokia.Service.Media.Types.Store;
using System;
using System.Collections.Generic;
using System.Linq;
using Nokia.Media.MusicClient.Models.Media;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Utilities;
using Nokia.Media.MusicClient.Translations;

namespace Nokia.Media.MusicClient.Models.Preview
{
    public class BackgroundPreviewModel : PropertyChangedRaisingBase, IBackgroundPreviewModel
    {
        private bool _isCollectionPlaying;
        private string _parentEntityId;
        private IPlayerModel _playerModel;
        private IRadioContext _previewContext;
        private IList<StoreProductDrilldownEntry> _storeProducts;

        #region Fields

        /// <summary>
        /// Gets the <see cref="IInitiatePlaybackModel"/> used for playing a background preview clip
        /// </summary>
        [Inject]
        public IInitiatePlaybackModel InitiatePlaybackModel { protected get; set; }

        /// <summary>
        /// Gets the <see cref="INowPlayingModel"/> used for NowPlaying queries including song state updates.
        /// </summary>
        [Inject]
        public INowPlayingModel NowPlaying { protected get; set; }

        /// <summary>
        /// Gets the <see cref="IPlayerModel"/> used for stopping playback when playing live radio
        /// </summary>
        [Inject]
        public IPlayerModel PlayerModel
        {
            protected get { return _playerModel; }
            set
            {
                _playerModel = value;
                // The handler is attached on every assignment and never detached, so setting the
                // player model again adds another subscription.
                _playerModel.StationChanged += OnStationChanged;
            }
        }

        /// <summary>
        /// Gets the <see cref="IStoreSettings"/> used for determining whether clip playback is enabled
        /// </summary>
        [Inject]
        public IStoreSettings StoreSettings { get; set; }

        /// <summary>
        /// Gets the <see cref="IRadioContextFactory"/> used for initiating background playback
        /// </summary>
        [Inject]
        public IRadioContextFactory RadioContextFactory { private get; set; }

        #endregion

        #region IBackgroundPreviewModel Members

        /// <summary>
        /// Gets whether preview is enabled
        /// </summary>
        public bool IsPreviewEnabled
        {
            get
            {
                // Previews are enabled only when unlimited streaming is on in the store feature
                // configuration.
                return StoreSettings.FeatureConfiguration.IsUnlimitedStreamingEnabled;
            }
        }

        /// <summary>
        /// Gets the active <see cref="StoreProductDrilldownEntry"/> that is playing, if one exists
        /// </summary>
        public StoreProductDrilldownEntry ActiveEntry { get; private set; }

        /// <summary>
        /// Gets whether the entry collection is playing
        /// </summary>
        public bool IsCollectionPlaying
        {
            get
            {
                return _isCollectionPlaying;
            }

            private set
            {
                if (value != _isCollectionPlaying)
                {
                    _isCollectionPlaying = value;
                    this.RaisePropertyChanged("IsCollectionPlaying");
                }
            }
        }

        /// <summary>
        /// Call when user navigates away from the page being previewed
        /// </summary>
        public void NavigatedFrom()
        {
            NowPlaying.NavigatedFrom();
        }

        /// <summary>
        /// Call when user navigates to the page being previewed
        /// </summary>
        public void NavigatedTo()
        {
            NowPlaying.NavigatedTo();
        }

        /// <summary>
        /// Plays the clip of a specific entry from a collection, potentially stopping/resuming preview where applicable
        /// </summary>
        /// <param name="entryToPlay">The entry to play</param>
        /// <param name="parentProductType">The parent product type of the entry's song/album</param>
        /// <param name="albumEntries">The entries in the collection</param>
        public void PlayClip(StoreProductDrilldownEntry entryToPlay, ProductType parentProductType, IList<StoreProductDrilldownEntry> albumEntries)
        {
            if (entryToPlay == null)
            {
                throw new ArgumentNullException("entryToPlay");
            }

            // This list is used to work out the play index and to match the now playing song
            // against the entries, so it is stored before the station is built.
            _storeProducts = albumEntries;

            FullLengthClipStation clipStation = new FullLengthClipStation()
            {
                Artwork = entryToPlay.StoreSong.Thumb200Uri.AbsoluteUri
            };

            switch (parentProductType)
            {
                case ProductType.StoreSong:
                    clipStation.EntityId = entryToPlay.StoreSong.Id;
                    clipStation.PlayIndex = 0;
                    break;
                case ProductType.StoreAlbum:
                    clipStation.EntityId = entryToPlay.StoreSong.TakenFrom.Id;
                    // The sequence is 1-based, so track 3 becomes index 2, and a missing sequence
                    // gives 0. This value is used only when no album list is passed.
                    int playIndex = entryToPlay.StoreSong.Sequence != null ? entryToPlay.StoreSong.Sequence.Value - 1 : 0;
                    // When a list is given, the entry's position in it wins, and that is -1 if the
                    // entry is not in the list.
                    clipStation.PlayIndex = _storeProducts != null ? _storeProducts.IndexOf(entryToPlay) : playIndex;
                    break;
                default:
                    throw new InvalidOperationException(string.Format("Unable to initiate background clip playback for product type {0}", parentProductType));
            }

            // The song's own id goes along so PlayClipCore can resume instead of restarting when
            // it is already the now playing song.
            this.PlayClipCore(clipStation, entryToPlay.StoreSong.Id);
        }

        /// <summary>
        /// Plays a collection of clips (entire collection) potentially stopping/resuming preview where applicable
        /// </summary>
        public void PlayClips(IList<StoreProductDrilldownEntry> storeProducts, ProductType parentProductType)
        {
            if (storeProducts == null || storeProducts.Count == 0)
            {
                // An empty list raises the same exception as a null one because the first entry is
                // needed for artwork and ids.
                throw new ArgumentNullException("storeProducts");
            }

            _storeProducts = storeProducts;

            FullLengthClipStation clipStation = new FullLengthClipStation()
            {
                Artwork = storeProducts[0].StoreSong.Thumb200Uri.AbsoluteUri,
                PlayIndex = 0
            };

            switch (parentProductType)
            {
                case ProductType.StoreSong:
                    clipStation.EntityId = storeProducts[0].StoreSong.Id;
                    break;
                case ProductType.StoreAlbum:
                    clipStation.EntityId = storeProducts[0].StoreSong.TakenFrom.Id;
                    break;
                default:
                    throw new InvalidOperationException(string.Format("Unable to initiate background clip playback for product type {0}", parentProductType));
            }

            this.PlayClipCore(clipStation, storeProducts[0].StoreSong.Id);
        }

        /// <summary>
        /// Stops the specified song.  This through will usually be triggered from the store page when the clip has reached it's end.
        /// </summary>
        public void Stop()
        {
            if (_previewContext != null)
            {
                PlayerModel.Stop();
            }
        }

        /// <summary>
        /// Updates the specified products play states
        /// </summary>
        /// <param name="storeProducts">The store products</param>
        /// <param name="parentProductType">The parent product type of the store products</param>
        public void UpdateProductStatus(IList<StoreProductDrilldownEntry> storeProducts, ProductType parentProductType)
        {
            if (!storeProducts.Any())
            {
                return;
            }

            // Song collections are keyed by the first song's id, album collections by the album
            // id, matching how PlayClip and PlayClips set EntityId.
            string parentId = parentProductType == ProductType.StoreSong ? storeProducts[0].StoreSong.Id : storeProducts[0].StoreSong.TakenFrom.Id;

            // Only the collection whose parent id matches the current preview shows a play state.
            // Any other page clears the active entry and the stored list.
            if (!string.IsNullOrEmpty(_parentEntityId) && _parentEntityId.Equals(parentId))
            {
                _storeProducts = storeProducts;
                SetActiveEntry();
                IsCollectionPlaying = PlayerModel.State == PlayState.Playing;
            }
            else
            {
                _storeProducts = null;
                ClearActiveEntry();
                IsCollectionPlaying = false;
            }
        }

        #endregion

        #region Member Functions

        /// <summary>
        /// Removes the state from the active entry
        /// </summary>
        private void ClearActiveEntry()
        {
            if (ActiveEntry != null)
            {
                ActiveEntry.ResetClipState();
                ActiveEntry = null;
            }
        }

        /// <summary>
        /// Removes bindings to the player model when playback has stopped and clears fields
        /// </summary>
        private void ClearRadioContext()
        {
            ClearActiveEntry();

            // Handlers are detached here and attached again in InitiatePlayback, so each preview
            // session holds one subscription.
            PlayerModel.PlayerStateChanged -= OnPlayerStateChanged;
            NowPlaying.ActiveSongChanged -= OnActiveSongChanged;

            _storeProducts = null;
            _previewContext = null;
            _parentEntityId = null;
            // The field is set directly, so no change notification is raised.
            _isCollectionPlaying = false;
        }

        /// <summary>
        /// Starts playing the specified clip station
        /// </summary>
        /// <param name="clipStation">The clip station to play</param>
        private void InitiatePlayback(IFullLengthClipStation clipStation)
        {
            // We should fetch the data first, before attempting to play the station, usage of a context is close to this approach
            PlayerModel.PlayerStateChanged -= OnPlayerStateChanged;
            NowPlaying.ActiveSongChanged -= OnActiveSongChanged;
            PlayerModel.PlayerStateChanged += OnPlayerStateChanged;
            NowPlaying.ActiveSongChanged += OnActiveSongChanged;

            // The player state and active song handlers are attached before the context is
            // created, so no state change during start-up is missed.
            _previewContext = RadioContextFactory.Create(clipStation);
            // Play is deferred until the context reports Initialised, because PlayPreviewStation
            // needs the context's radio instance id.
            _previewContext.Initialised += (object sender, EventArgs args) => this.PlayPreviewStation(clipStation);
            _previewContext.Initialise();
        }

        /// <summary>
        /// Sets the active entry when the active song changes
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The active song event argument</param>
        private void OnActiveSongChanged(object sender, EventArgs e)
        {
            SetActiveEntry();
        }

        /// <summary>
        /// Callback for the player state changed event
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">Event arguments</param>
        private void OnPlayerStateChanged(object sender, EventArgs e)
        {
            switch (PlayerModel.State)
            {
                case PlayState.Playing:
                    {
                        if (ActiveEntry == null)
                        {
                            SetActiveEntry();
                        }
                        else
                        {
                            ActiveEntry.IsClipPlaybackInProgress = true;

                            IsCollectionPlaying = true;
                        }

                        break;
                    }
                case PlayState.Unknown:
                case PlayState.Stopped:
                case PlayState.Paused:
                    {
                        // Pausing or stopping clears the highlighted entry but keeps the context,
                        // so a later play of the same song can resume.
                        ClearActiveEntry();

                        IsCollectionPlaying = false;

                        break;
                    }
                case PlayState.Shutdown:
                case PlayState.Error:
                    {
                        // Shutdown and Error tear down the whole preview session, forcing the next
                        // play to initiate again.
                        this.ClearRadioContext();

                        break;
                    }
            }
        }

        /// <summary>
        /// Reacts to a change in station.
        /// </summary>
        /// <param name="sender">Originator of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void OnStationChanged(object sender, StationChangedEventArgs e)
        {
            // Another station taking over the player ends this preview session; changes to the
            // same instance are ignored.
            if (_previewContext != null && !_previewContext.RadioInstanceId.Equals(e.RadioInstanceId))
            {
                this.ClearRadioContext();
            }
        }

        /// <summary>
        /// Attempt to play the clip station
        /// </summary>
        /// <param name="clipStation">The clip station to play</param>
        /// <param name="entryToPlayId">The entity id of the current entry</param>
        private void PlayClipCore(IFullLengthClipStation clipStation, string entryToPlayId)
        {
            // Storing the current id before modifying it is being used for all the conditions below.
            string parentId = _parentEntityId;
            string newParentId = clipStation.EntityId;

            // Store whichever playhead.
            _parentEntityId = clipStation.EntityId;

            // The order is fixed: a new or dead session starts a fresh context, the same song
            // resumes, and any other song in the same collection replays the station at its index.
            if (this.ShouldInitiatePlayback(parentId, newParentId))
            {
                this.InitiatePlayback(clipStation);
            }
            else if (this.ShouldResumePlayback(entryToPlayId))
            {
                PlayerModel.Play();
            }
            else
            {
                this.PlayPreviewStation(clipStation);
            }
        }

        /// <summary>
        /// Starts playing the current context as a preview station
        /// </summary>     
        private void PlayPreviewStation(IFullLengthClipStation clipStation)
        {
            PreviewRadioStation fullLengthClipStation = new PreviewRadioStation(_previewContext.RadioInstanceId)
            {                
                StartIndex = clipStation.PlayIndex
            };

            fullLengthClipStation.Name = Resource.PreviewRadioStationName;
            InitiatePlaybackModel.Play(fullLengthClipStation);
        }

        /// <summary>
        /// Updates the properties of the active store product entry
        /// </summary>
        private void SetActiveEntry()
        {
            ClearActiveEntry();

            if (NowPlaying != null && _storeProducts != null)
            {
                // SingleOrDefault throws if two entries share the now playing song id.
                StoreProductDrilldownEntry entry = _storeProducts.SingleOrDefault((s) => s.StoreSong.Id == NowPlaying.EntityId);

                if (entry != null)
                {
                    ActiveEntry = entry;
                    ActiveEntry.ResetClipState();
                    ActiveEntry.IsClipPlaybackInProgress = PlayerModel.State == PlayState.Playing;
                    IsCollectionPlaying = true;
                }
            }
        }

        /// <summary>
        /// Determines whether or not a a new station needs to be initiated for playback
        /// </summary>
        /// <param name="currentParentId">The current parent id</param>
        /// <param name="parentId">The new parent id</param>
        /// <returns>True if the preview playback should be initiated</returns>
        private bool ShouldInitiatePlayback(string currentParentId, string parentId)
        {
            // A new context is needed when the parent changed, there is no context, the player is
            // not live, or the player is on a different radio instance.
            if (currentParentId != parentId || _previewContext == null || !PlayerModel.State.IsALiveState() || PlayerModel.RadioInstanceId == null || !PlayerModel.RadioInstanceId.Equals(_previewContext.RadioInstanceId))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether or not the player model should be resumed for playback
        /// </summary>
        /// <param name="entityId">The entity id of the entry to play</param>
        /// <returns>True if playback should be resumed</returns>
        private bool ShouldResumePlayback(string entityId)
        {
            // This throws if entityId is null, because Equals is called on it.
            if (NowPlaying != null && entityId.Equals(NowPlaying.EntityId))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion
    }
}

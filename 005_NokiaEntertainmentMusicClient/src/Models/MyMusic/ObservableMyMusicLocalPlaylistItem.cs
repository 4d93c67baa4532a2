using System;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Local;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Private.Types;
using Nokia.Music.Features.Platform;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic
{
    /// <summary>
    ///     The observable my music local playlist item.
    /// </summary>
    internal class ObservableMyMusicLocalPlaylistItem : NotifyPropertyChangedBase, ISelectable, INamed, IPlaylistItem
    {
        /// <summary>
        ///     The _my music local playlist item.
        /// </summary>
        private readonly MyMusicLocalPlaylistItem _myMusicLocalPlaylistItem;

        /// <summary>
        ///     The _is selected.
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// The is playing
        /// </summary>
        private bool _isPlaying;

        /// <summary>
        ///     Occurs when selected changed.
        /// </summary>
        public event Action SelectedChanged;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is playing.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is playing; otherwise, <c>false</c>.
        /// </value>
        public bool IsPlaying
        {
            get
            {
                return _isPlaying;
            }
            set
            {
                // SetProperty handles the change notification for IsPlaying; unlike IsSelected, no
                // SelectedChanged event is raised here.
                SetProperty(ref _isPlaying, value, "IsPlaying");
            }
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ObservableMyMusicLocalPlaylistItem" /> class.
        /// </summary>
        /// <param name="dispatcher">The dispatcher.</param>
        /// <param name="myMusicLocalPlaylistItem">The my music local playlist item.</param>
        public ObservableMyMusicLocalPlaylistItem(IDispatcher dispatcher, MyMusicLocalPlaylistItem myMusicLocalPlaylistItem)
            : base(dispatcher)
        {
            // Every IPlaylistItem member reads through this wrapped item, so it must never be
            // null.
            if (myMusicLocalPlaylistItem == null)
            {
                throw new ArgumentNullException("myMusicLocalPlaylistItem");
            }

            _myMusicLocalPlaylistItem = myMusicLocalPlaylistItem;
        }

        /// <summary>
        ///     Gets the my music local playlist item.
        /// </summary>
        public MyMusicLocalPlaylistItem MyMusicLocalPlaylistItem
        {
            get
            {
                return _myMusicLocalPlaylistItem;
            }
        }

        #region Implementation of IPlaylistItem

        /// <summary>
        ///     Gets the name.
        /// </summary>
        public string Name
        {
            get
            {
                // The remaining IPlaylistItem members are read straight from the wrapped item, so
                // their values follow it rather than being copied here and raise no notifications
                // of their own.
                return _myMusicLocalPlaylistItem.Name;
            }
        }

        /// <summary>
        ///     Gets the store id.
        /// </summary>
        public string StoreId
        {
            get
            {
                return _myMusicLocalPlaylistItem.StoreId;
            }
        }

        /// <summary>
        ///     Gets the artist id.
        /// </summary>
        public string ArtistId
        {
            get
            {
                return _myMusicLocalPlaylistItem.ArtistId;
            }
        }

        /// <summary>
        ///     Gets the artist name.
        /// </summary>
        public string ArtistName
        {
            get
            {
                return _myMusicLocalPlaylistItem.ArtistName;
            }
        }

        /// <summary>
        ///     Gets the album id.
        /// </summary>
        public string AlbumId
        {
            get
            {
                return _myMusicLocalPlaylistItem.AlbumId;
            }
        }

        /// <summary>
        ///     Gets the genre name.
        /// </summary>
        public string GenreName
        {
            get
            {
                return _myMusicLocalPlaylistItem.GenreName;
            }
        }

        /// <summary>
        ///     Gets the album name.
        /// </summary>
        public string AlbumName
        {
            get
            {
                return _myMusicLocalPlaylistItem.AlbumName;
            }
        }

        /// <summary>
        ///     Gets the duration.
        /// </summary>
        public TimeSpan Duration
        {
            get
            {
                return _myMusicLocalPlaylistItem.Duration;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether parental advisory.
        /// </summary>
        public bool ParentalAdvisory
        {
            get
            {
                return _myMusicLocalPlaylistItem.ParentalAdvisory;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether can seek.
        /// </summary>
        public bool CanSeek
        {
            get
            {
                return _myMusicLocalPlaylistItem.CanSeek;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether can purchase.
        /// </summary>
        public bool CanPurchase
        {
            get
            {
                return _myMusicLocalPlaylistItem.CanPurchase;
            }
        }

        /// <summary>
        ///     Gets the artwork.
        /// </summary>
        public Uri Artwork
        {
            get
            {
                return _myMusicLocalPlaylistItem.Artwork;
            }
        }

        /// <summary>
        ///     Gets the song.
        /// </summary>
        public IMyMusicSong Song
        {
            get
            {
                return _myMusicLocalPlaylistItem.Song;
            }
        }

        /// <summary>
        ///     Gets the source.
        /// </summary>
        public Uri Source
        {
            get
            {
                return _myMusicLocalPlaylistItem.Source;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [playback error].
        /// </summary>
        /// <value><c>true</c> if [playback error]; otherwise, <c>false</c>.</value>
        public bool IsValid
        {
            get
            {
                return _myMusicLocalPlaylistItem.IsValid;
            }
        }

        public Nokia.Music.Private.Commands.SoundQuality Quality
        {
            get
            {
                return _myMusicLocalPlaylistItem.Quality;
            }
        }

        /// <summary>
        /// A local file plays in the quality it has; there is nothing to change.
        /// </summary>
        public void ChangeQuality(Nokia.Music.Private.Commands.SoundQuality desiredQuality)
        {
        }

        public bool PlaybackError { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Setting the same value is ignored, which keeps bound controls from re-raising
                // IsSelected and SelectedChanged in a loop.
                if (_isSelected == value)
                {
                    return;
                }

                _isSelected = value;
                OnPropertyChanged("IsSelected");

                // Raised only after the value actually changes and the property change is
                // announced, so handlers see the new state and no event fires for a repeated
                // assignment.
                if (SelectedChanged != null)
                {
                    SelectedChanged();
                }
            }
        }

        /// <summary>
        ///     Gets the seed.
        /// </summary>
        public Seed Seed
        {
            get
            {
                // Built fresh from StoreId on each read; a StoreId change in the wrapped item is
                // reflected on the next read.
                return Seed.FromFileId(StoreId);
            }
        }

        #endregion
    }
}

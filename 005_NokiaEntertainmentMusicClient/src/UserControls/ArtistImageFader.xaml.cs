/*
 * Shows the current track's artist artwork over a default image, cross-fading between them as the
 * player's playlist item changes. Artwork is looked up asynchronously, from an offline file if one
 * exists and otherwise from the artist image provider. Each change is stamped with UTC ticks so
 * that a slower, older lookup cannot replace a newer result. A transition fades the visible image
 * out, assigns the new image on completion, and fades it in once it has opened. Updates wait while
 * the app is not visible and are replayed when it becomes visible again.
 */
using System;
using Windows.Storage;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Media.Imaging;
using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.Image;
using Nokia.Entertainment.Music.Client.Models.Player;
using Nokia.Entertainment.Music.Client.Models.Radio.Offline;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Player;
using IPlayer = Nokia.Entertainment.Music.Client.Models.Player.IPlayer;
using System.Threading.Tasks;

// The User Control item template is documented at http://go.microsoft.com/fwlink/?LinkId=234236

namespace Nokia.Entertainment.Music.Client.UserControls
{
    /// <summary>
    /// This control is used to display, and transition between given images. The control will watch for
    /// playlist events to update the displaying image.
    /// </summary>
    internal sealed partial class ArtistImageFader : MusicUserControl
    {
        /// <summary>
        /// Declare DefaultSource dependency property
        /// </summary>
        public static readonly DependencyProperty DefaultSourceProperty =
            DependencyProperty.Register("DefaultSource", typeof(ImageSource), typeof(ArtistImageFader),
            new PropertyMetadata(null));

        /// <summary>
        /// Both images fade up to this opacity, not to fully opaque.
        /// </summary>
        private const double MaxOpacity = 0.6;

        /// <summary>
        /// Length in milliseconds of each of the four fades.
        /// </summary>
        private const int FadeDuration = 650;

        /// <summary>
        /// Set when a fade-out starts and cleared when a fade-in completes. While it is set,
        /// TransitionManager only records the requested source.
        /// </summary>
        private bool _animating;

        private Storyboard _defaultFadeIn;
        private Storyboard _defaultFadeOut;
        private Storyboard _fadeIn;
        private Storyboard _fadeOut;

        /// <summary>
        /// Ticks of the newest change that was allowed to apply. A lookup started earlier than this
        /// is dropped when it finishes.
        /// </summary>
        private long _fullScreenArtLatestTimeStamp;

        private IPlayer _player;
        /// <summary>
        /// True when the default image is the visible layer. It decides which storyboard fades out.
        /// </summary>
        private bool _showingDefault;
        /// <summary>
        /// The artwork source most recently requested, which may not be on screen yet.
        /// </summary>
        private string _source;
        /// <summary>
        /// The URI actually assigned to ImageControl. OnFadeInCompleted compares it with _source.
        /// </summary>
        private Uri _sourceAssigned;
        private bool _listeningToVisibility;

        /// <summary>
        /// Initializes a new instance of the <see cref="ArtistImageFader"/> class.
        /// </summary>
        public ArtistImageFader()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Defines what will be shown when no artist image is present
        /// </summary>
        public ImageSource DefaultSource
        {
            get
            {
                return (ImageSource)GetValue(DefaultSourceProperty);
            }
            set
            {
                SetValue(DefaultSourceProperty, value);
            }
        }

        /// <summary>
        /// Called when the control is Loaded
        /// </summary>
        protected override void LoadedControl()
        {
            // _player must be set before AttachEventHandlers or RemoveEventHandlers run, because
            // both dereference it.
            _player = Kernel_Player.Get();
            Configure();
        }

        /// <summary>
        /// Attach event handlers if class listens to any events
        /// </summary>
        protected override void AttachEventHandlers()
        {
            _player.PlaylistItemChanged += OnPlaylistItemChanged;
            ImageControl.ImageOpened += OnImageOpened;
            ImageControl.ImageFailed += OnImageFailed;

            // Syncs with whatever is already playing instead of waiting for the next change event.
            OnPlaylistItemChanged(null, _player.CurrentPlaylistItem);
        }

        /// <summary>
        /// Remove event handlers if class listens to any events
        /// </summary>
        protected override void RemoveEventHandlers()
        {
            _player.PlaylistItemChanged -= OnPlaylistItemChanged;
            ImageControl.ImageOpened -= OnImageOpened;
            ImageControl.ImageFailed -= OnImageFailed;
        }

        /// <summary>
        ///     Get the user's visibility state
        /// </summary>
        private IVisibilityModel VisibilityModel
        {
            get
            {
                return Kernel_VisibilityModel.Get();
            }
        }

        /// <summary>
        /// One-shot handler: it unsubscribes on the first visible notification and then replays the
        /// current item.
        /// </summary>
        private void OnVisibilityChanged(bool isVisible)
        {
            if (isVisible)
            {
                VisibilityModel.VisibilityChanged -= OnVisibilityChanged;
                _listeningToVisibility = false;
                OnPlaylistItemChanged(null, _player.CurrentPlaylistItem);
            }
        }

        private async void OnPlaylistItemChanged(IPlaylistItem oldPlaylistItem, IPlaylistItem playlistItem)
        {
            // While hidden, no artwork is fetched. The flag keeps repeated changes from
            // subscribing more than once.
            if (!VisibilityModel.IsCurrentlyVisible)
            {
                if (!_listeningToVisibility)
                {
                    _listeningToVisibility = true;
                    VisibilityModel.VisibilityChanged += OnVisibilityChanged;
                }

                return;
            }

            // Taken before the await, so it marks when the change happened rather than when its
            // lookup finished.
            var updateTime = DateTime.UtcNow.Ticks;
            if (playlistItem == null)
            {
                // Advancing the stamp here makes any lookup still in flight be discarded, so the
                // default image stays.
                _fullScreenArtLatestTimeStamp = updateTime;
                TransitionManager(null);
                return;
            }

            // The same artist keeps the current artwork without a new lookup.
            if (oldPlaylistItem.ArtistNameEquals(playlistItem))
            {
                return;
            }

            string url = await RequestArtistArtwork(playlistItem);
            // Example: item A changes at ticks 100 and item B at 200. B's lookup finishes first
            // and sets the stamp to 200, so A's result arriving later (100 < 200) is ignored.
            if (updateTime >= _fullScreenArtLatestTimeStamp)
            {
                _fullScreenArtLatestTimeStamp = updateTime;
                TransitionManager(url);
            }
        }

        /// <summary>
        /// Builds the four storyboards. The fade-outs call OnFadeOutCompleted and the fade-ins call
        /// OnFadeInCompleted, which chains a transition into the next.
        /// </summary>
        private void Configure()
        {
            //Avoid configuring twice
            if (_fadeIn != null)
            {
                return;
            }

            // Because of the guard above, DefaultSource is copied only once. Later changes to the
            // property do not reach DefaultImageControl.
            DefaultImageControl.Source = DefaultSource;
            var fadeIn = TimeSpan.FromMilliseconds(FadeDuration);

            _fadeIn = new Storyboard();
            var imageFadeInAnimation = new DoubleAnimation
            {
                From = 0,
                To = MaxOpacity,
                Duration = new Duration(fadeIn)
            };
            Storyboard.SetTarget(imageFadeInAnimation, ImageControl);
            Storyboard.SetTargetProperty(imageFadeInAnimation, "Opacity");
            _fadeIn.Children.Add(imageFadeInAnimation);
            imageFadeInAnimation.Completed += OnFadeInCompleted;

            _fadeOut = new Storyboard();
            var imageFadeOutAnimation = new DoubleAnimation
            {
                From = MaxOpacity,
                To = 0,
                Duration = new Duration(fadeIn)
            };
            Storyboard.SetTarget(imageFadeOutAnimation, ImageControl);
            Storyboard.SetTargetProperty(imageFadeOutAnimation, "Opacity");
            _fadeOut.Children.Add(imageFadeOutAnimation);
            imageFadeOutAnimation.Completed += OnFadeOutCompleted;

            _defaultFadeIn = new Storyboard();
            var defaultFadeInAnimation = new DoubleAnimation
            {
                From = 0,
                To = MaxOpacity,
                Duration = new Duration(fadeIn)
            };
            Storyboard.SetTarget(defaultFadeInAnimation, DefaultImageControl);
            Storyboard.SetTargetProperty(defaultFadeInAnimation, "Opacity");
            _defaultFadeIn.Children.Add(defaultFadeInAnimation);
            defaultFadeInAnimation.Completed += OnFadeInCompleted;

            _defaultFadeOut = new Storyboard();
            var defaultFadeOutAnimation = new DoubleAnimation
            {
                From = MaxOpacity,
                To = 0,
                Duration = new Duration(fadeIn)
            };
            Storyboard.SetTarget(defaultFadeOutAnimation, DefaultImageControl);
            Storyboard.SetTargetProperty(defaultFadeOutAnimation, "Opacity");
            _defaultFadeOut.Children.Add(defaultFadeOutAnimation);
            defaultFadeOutAnimation.Completed += OnFadeOutCompleted;
        }

        /// <summary>
        /// Returns a resource path for a stored offline artwork file if one exists, otherwise the
        /// provider's URL as its original string.
        /// </summary>
        private async Task<string> RequestArtistArtwork(IPlaylistItem playlistItem)
        {
            IOfflineFileStore offlineFileStore = Kernel_OfflineFileStore.Get();

            var filename = offlineFileStore.BuildOfflineArtistArtworkFilename(playlistItem.ArtistId, playlistItem.ArtistName);
            var exists = await offlineFileStore.OfflineFolder.FileExists(filename);
            if (exists)
            {
                return offlineFileStore.FilenameToResourcePath(filename);
            }

            IArtistImageProvider artistImageProvider = Kernel_ArtistImageProvider.Get();
            Uri url = await artistImageProvider.GetFullScreenArtistImage(playlistItem.ArtistId,playlistItem.ArtistName);
            return url.OriginalString;
        }

        /// <summary>
        /// Requests a change to the image identified by next. Passing null requests the default
        /// image. force skips the equality check when the caller already set _source.
        /// </summary>
        private void TransitionManager(string next, bool force = false)
        {
            if (!force && _source != null && _source.Equals(next))
            {
                _animating = false;
                return;
            }

            // Recorded before the animating check so that a running transition picks up the latest
            // request.
            _source = next;

            // The default image is already visible, so there is nothing to fade out.
            if (_showingDefault && next == null)
            {
                _animating = false;
                return;
            }

            // A transition is in progress. OnFadeOutCompleted or OnFadeInCompleted will use the
            // updated _source.
            if (_animating)
            {
                return;
            }

            _animating = true;
            if (_showingDefault)
            {
                _defaultFadeOut.Begin();
            }
            else
            {
                _fadeOut.Begin();
            }
        }

        private void OnFadeOutCompleted(object sender, object e)
        {
            Uri url;
            // Only an absolute URI is loaded as artwork. Anything else, including null, falls back
            // to the default image.
            if (Uri.TryCreate(_source, UriKind.Absolute, out url))
                {
                _showingDefault = false;
                var uri = url;

                var image = new BitmapImage(url)
                {
                    CreateOptions = BitmapCreateOptions.None
                };

                // The fade-in is not started here. It waits for ImageOpened or ImageFailed.
                AssignToImageControl(uri, image);
                return;
            }

            _showingDefault = true;

            AssignToImageControl(null,null);

            _defaultFadeIn.Begin();
        }

        /// <summary>
        /// When a fade-in ends, it checks whether the request changed meanwhile. Example: while A
        /// was loading, B arrived, so _source is B but _sourceAssigned is A. The forced call then
        /// fades A out and loads B. Force is needed because _source already equals the argument.
        /// </summary>
        private void OnFadeInCompleted(object sender, object e)
        {
            _animating = false;

            string compareTo = _sourceAssigned == null ? null : _sourceAssigned.OriginalString;
            if (compareTo != _source)
            {
                TransitionManager(_source, true);
            }
        }

        /// <summary>
        /// A load failure clears the request and shows the default image. OnFadeInCompleted then
        /// finds both sources null and stops.
        /// </summary>
        private void OnImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
            _source = null;

            AssignToImageControl(null, null);

            _showingDefault = true;
            _defaultFadeIn.Begin();
        }

        /// <summary>
        /// Records the URI for the comparison in OnFadeInCompleted and sends the same URI, possibly
        /// null, to the lock screen. The lock screen task is not awaited.
        /// </summary>
        private void AssignToImageControl(Uri uri, ImageSource imageSource)
        {
            Logger.Debug(this, "Setting artist artwork + lock screen to '{0}'", uri);
            _sourceAssigned = uri;
            ImageControl.Source = imageSource;

            var notificationManager = Kernel_NotificationManager.Get();
            notificationManager.SetLockScreenImageAsync(uri);
        }

        private void OnImageOpened(object sender, RoutedEventArgs e)
        {
            // Starting the fade only after the bitmap has opened avoids fading in an empty image.
            _fadeIn.Begin();
        }
    }
}

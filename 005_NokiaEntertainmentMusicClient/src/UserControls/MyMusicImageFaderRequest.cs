using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Windows.Storage.Streams;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Comparison;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Thumbnail;
using WinRTXamlToolkit.Controls.Extensions;
using Windows.UI.Xaml.Media.Imaging;
using Nokia.Entertainment.Music.Client.DependencyInjection;

namespace Nokia.Entertainment.Music.Client.UserControls
{
    #region class MyMusicImageFaderRequest

    /// <summary>
    /// This class is just a container that uses the provided properties to better manage an actual request
    /// for an image.
    /// </summary>
    internal sealed class MyMusicImageFaderRequest
    {
        #region Fields

        /// <summary>
        /// The media that was the source for the request.
        /// </summary>
        private readonly IMyMusicComparable _media;

        /// <summary>
        /// The mode used to request the entity.
        /// </summary>
        private readonly ThumbnailCacheMode _mode;

        /// <summary>
        /// The key used to bring the cache back for us.
        /// </summary>
        private ThumbnailCacheKey _cacheKey;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor for this class.
        /// </summary>
        /// <param name="media">The media that's associated to this request.</param>
        /// <param name="mode">The thumbnail cache mode we want to get for this request.</param>
        public MyMusicImageFaderRequest(IMyMusicComparable media, ThumbnailCacheMode mode)
        {
            _media = media;
            _mode = mode;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a reference to the <see cref="IThumbnailProvider"/>
        /// instance that will be used to ask for the resource returned in
        /// the request execution.
        /// </summary>
        private IThumbnailProvider ThumbnailProvider
        {
            // The provider is resolved from the kernel on every access, never held by the request.
            get { return Kernel_ThumbnailProvider.Get(); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Provides a nicer way to execute the task.
        /// </summary>
        /// <returns>A <see cref="Task"/> instance that is meant to be returned asynchronously.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Task should never fail.")]
        public async Task<BitmapImage> ExecuteAsync()
        {
            // A missing media model yields no image rather than an exception, so callers must
            // handle a null result.
            if (_media == null)
            {
                return null;
            }

            // The key is rebuilt on every execution from the media's current album, artist and
            // genre. The requested size is fixed at 200 whatever the mode.
            _cacheKey = new ThumbnailCacheKey
            {
                Album = _media.Album,
                Artist = _media.Artist,
                Genre = _media.Genre,
                Mode = _mode,
                RequestedSize = 200
            };
            
            IRandomAccessStream stream = null;

            try
            {
                // Any failure in the provider lands in the catch below and becomes a null image.
                stream = await ThumbnailProvider.GetThumbnailFromCacheAsync(_cacheKey);

                if (stream == null)
                {
                    return null;
                }

                // The stream is rewound before decoding, so that SetSource reads from the first
                // byte even if the stream's position was moved.
                stream.Seek(0);

                return BuildImageFromStream(stream);
            }
            catch (Exception)
            {
                // Every exception is swallowed, so the returned task never faults. A failed load
                // looks the same as a cache miss: both return null.
                return null;
            }
        }

        /// <summary>
        /// Produces a complete <see cref="BitmapImage"/> from the given 
        /// </summary>
        /// <param name="stream">A <b ref="IRandomAccessStream"/> instance used as source for the new bitmap.</param>
        /// <returns>A new <see cref="BitmapImage"/> instance or null.</returns>
        private static BitmapImage BuildImageFromStream(IRandomAccessStream stream)
        {
            BitmapImage image = new BitmapImage();
            image.SetSource(stream);
            return image;
        }

        /// <summary>
        /// Checks if the request is servicing the given media model.
        /// </summary>
        /// <param name="myMusicComparable">The model we want to check if it originated the request.</param>
        /// <returns>True if this request is servicing the media model given</returns>
        public bool IsServicing(IMyMusicComparable myMusicComparable)
        {
            // This compares identity, not equality. An equal but distinct model instance is not
            // treated as being serviced by this request.
            return ReferenceEquals(_media, myMusicComparable);
        }

        #endregion
    }
    #endregion
}

/*
 * Turns a playlist item's artwork URI into a BitmapImage and assigns it to the inherited Source,
 * so ImageFader performs the fade. Artwork that ends in an audio file extension is read as a
 * 344-size thumbnail stream from the cache. ms-appdata URIs are loaded directly, http(s) URLs are
 * rewritten to request width 500, and other schemes show no image.
 */
using Nokia.Entertainment.Music.Client.Models.MyMusic.Thumbnail;
using Nokia.Music.Features.Playlists;
using System;
using System.Linq;
using System.Threading.Tasks;
using Windows.Storage.Streams;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media.Imaging;

namespace Nokia.Entertainment.Music.Client.UserControls
{
    internal sealed class PlaylistItemImage : ImageFader
    {
        /// <summary>
        /// Typed as object, so any bound value is accepted; a value that is not an IPlaylistItem
        /// becomes null and clears the image.
        /// </summary>
        public static readonly DependencyProperty PlaylistItemProperty =
            DependencyProperty.Register("PlaylistItem", typeof(object), typeof(PlaylistItemImage),
                                        new PropertyMetadata(null, PlaylistItemPropertyChangedCallback));

        /// <summary>
        /// Split on ';' and matched against the end of the artwork URI with EndsWith, which is
        /// case-sensitive, so ".MP3" falls through to the scheme checks.
        /// </summary>
        private const string SupportedFileTypes = ".m4a;.mp4;.asf;.wm;.wma;.aac;.adt;.adts;.mp3;.wav";
        private IPlaylistItem _playlistItem;


        public object PlaylistItem
        {
            get { return GetValue(PlaylistItemProperty); }
            set { SetValue(PlaylistItemProperty, value); }
        }

        private static void PlaylistItemPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PlaylistItemImage self = (PlaylistItemImage)d;
            IPlaylistItem item = e.NewValue as IPlaylistItem;
            self.OnPlaylistItemPropertyAssigned(item);
        }

        private async void OnPlaylistItemPropertyAssigned(IPlaylistItem playlistItem)
        {
            // Assigning the item that is already current skips the rebuild.
            if (playlistItem != _playlistItem)
            {
                // We should load the source image for the playlistitem.
                _playlistItem = playlistItem;

                // If the item changes again while this awaits, only the build for the current item
                // sets Source. Artwork of a scheme it can't load shows no image.
                BitmapImage source = null;
                try
                {
                    source = await BuildImageSource(playlistItem);
                }
                catch (NotSupportedException)
                {
                }
                if (playlistItem == _playlistItem)
                    Source = source;
            }
        }

        /// <summary>
        /// Returns null when the item or its Artwork is null, when the cache has no stream, or when
        /// the rewritten http URI is not valid.
        /// </summary>
        private async Task<BitmapImage> BuildImageSource(IPlaylistItem currentPlaylistItem)
        {
            BitmapImage source = null;
            if (currentPlaylistItem != null)
            {
                var uri = currentPlaylistItem.Artwork;
                if (uri != null)
                {

                    string[] supportedFileTypes = SupportedFileTypes.Split(';');
                    if (supportedFileTypes.Any(supportedFileType => uri.OriginalString.EndsWith(supportedFileType)))
                    {
                        var key = currentPlaylistItem.ToThumbnailKey();
                        key.RequestedSize = 344;
                        IRandomAccessStream stream = await key.GetThumbnailFromCacheAsync();

                        if (stream != null)
                        {
                            // Rewinds the stream to its start so SetSource decodes the whole
                            // image.
                            stream.Seek(0);
                            source = new BitmapImage();

                            source.SetSource(stream);
                        }
                    }
                    else
                    {
                        if (uri.Scheme == "ms-appdata")
                        {
                            source = new BitmapImage(uri);
                        }
                        else if (uri.Scheme.StartsWith("http"))
                        {
                            // Replaces "?w=" plus three digits, so "...?w=320" becomes
                            // "...?w=500"; a width given after "&" is not matched and is left as
                            // it is.
                            var text = System.Text.RegularExpressions.Regex.Replace(uri.OriginalString,
                                @"\?w=[0-9]{3}", @"?w=500");
                            Uri newUri;

                            if (Uri.TryCreate(text, UriKind.Absolute, out newUri))
                            {
                                source = new BitmapImage(newUri);
                            }
                        }
                        else
                        {
                            // Schemes other than ms-appdata and http/https throw; the caller shows no
                            // image for them.
                            throw new NotSupportedException(string.Format(
                                        "Don't know how to process: {0}", uri.Scheme));
                        }
                    }
                }
            }

            return source;
        }
    }
}

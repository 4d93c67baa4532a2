/*
 * Keeps the background image in step with the playing artist. PreBuffering or Paused player
 * states, or the first read of CurrentImage when no image exists, start UpdateArtworkAsync. That
 * method skips adverts and reloads only when the artist or the packshot artwork changed. It tries
 * cached artist artwork on disk first, then the music service when streaming with a network, and
 * otherwise falls back to a scaled-up packshot of the track artwork. The image is shared by all
 * instances, but the last artist id is kept per instance.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features;
using GarvaTo.Features.Player;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Offline;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Settings;
using Nokia.Music;

namespace GarvaTo.ViewModels
{
    public class BackgroundArtworkViewModel : MvxNotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Static, so a newly created view model immediately sees the image set by an earlier one.
        /// </summary>
        private static BackgroundImage _currentImage;
        private string _artistId;
        private readonly IPlayer _player;
        private readonly IMusicClient _musicClient;
        private readonly IDeviceDetails _deviceDetails;
        private readonly IDispatcher _dispatcher;
        private IFileOperations _fileOperations;
        private IOfflinePath _offlinePath;

        public BackgroundImage CurrentImage
        {
            get
            {
                // The first read returns null; the image arrives later through the CurrentImage
                // change notification.
                if (_currentImage == null)
                {
                    // Update the image in another Task as there is no guarantee this will be done on the main thread
                    // And UpdateArtworkAsync calls Player.PlayerDetails
                    Task.Run(() => UpdateArtworkAsync(_player.PlayerDetails));
                }

                return _currentImage;
            }

            private set
            {
                if (!_currentImage.EqualsSafe(value))
                {
                    _currentImage = value;

                    RaisePropertyChanged(() => CurrentImage);
                }
            }
        }

        public BackgroundArtworkViewModel(IPlayer player,
                                          IMusicClient musicClient,
                                          IDeviceDetails deviceDetails,
                                          IDispatcher dispatcher,
                                          IFileOperations fileOperations,
                                          IOfflinePath offlinePath)
        {
            _player = player;
            _musicClient = musicClient;
            _deviceDetails = deviceDetails;
            _dispatcher = dispatcher;
            _fileOperations = fileOperations;
            _offlinePath = offlinePath;

            // The player holds this handler until Dispose removes it, which keeps this view model
            // reachable from the player.
            _player.PlayerStateChanged += OnPlayerStateChanged;
        }

        private void OnPlayerStateChanged(PlayerState state)
        {
            // If the player has finished prebuffering It means that it is changing song.
            if (state == PlayerState.PreBuffering || state == PlayerState.Paused)
            {
                _dispatcher.Wrap(() => UpdateArtworkAsync(_player.PlayerDetails));
            }
        }

        private async Task UpdateArtworkAsync(IPlayerDetails playerDetails)
        {
            if (playerDetails.Advert != null)
            {
                // Don't update artwork for adverts, if the backdrop is currently an artists image then
                // leave that as is, otherwise it should be an ad's artwork
                Logger.Info(this, "Not requesting background artwork as the current item is an advert");
                return;
            }

            // Request for artist image - if the id is null then the call will be a noop
            if (ShouldBackgroundImageChange(playerDetails))
            {
                // _artistId is updated before any await, and the local copy is compared
                // afterwards. If artist A is loading and B arrives, _artistId becomes B. When A's
                // load finishes it sees the mismatch and returns without setting an image.
                _artistId = playerDetails.ArtistId;
                var requestedArtistId = _artistId;

                BackgroundImage image = null;
                // A null artist id skips both loads and goes straight to the packshot fallback.
                if (_artistId != null)
                {
                    image = await LoadImageFromCacheAsync(_artistId);

                    // The service is asked only when the cache missed and the track is streaming
                    // with a network available. Offline playback uses the cache or the packshot.
                    if (image == null && playerDetails.IsStreaming && _deviceDetails.IsNetworkAvailable)
                    {
                        image = await LoadImageFromServiceAsync(_artistId);
                    }
                }

                // A newer artist was requested while this load was awaiting, so its result is dropped.
                if (_artistId != requestedArtistId)
                {
                    return;
                }

                CurrentImage = image ?? new BackgroundImage(BackgroundImageType.ScaledUpPackshot, playerDetails.Artwork);                
            }
        }

        public void Dispose()
        {
            _player.PlayerStateChanged -= OnPlayerStateChanged;
        }

        /// <summary>
        /// True when there is no image yet, when the artist changed, or when a packshot is shown
        /// and the track artwork URI differs. A full artist image is therefore kept across that
        /// artist's tracks.
        /// </summary>
        private bool ShouldBackgroundImageChange(IPlayerDetails playerDetails)
        {
            return _currentImage == null
                   || playerDetails.ArtistId != _artistId
                   || (_currentImage.Type == BackgroundImageType.ScaledUpPackshot && playerDetails.Artwork != _currentImage.Url);
        }

        private async Task<BackgroundImage> LoadImageFromCacheAsync(string artistId)
        {
            var artistPath = _offlinePath.CreateArtistArtworkPath(artistId);
            // A cached file of 1000 bytes or fewer counts as a partial download. For example, an
            // 800-byte file is logged and null is returned, so the caller tries the service or the
            // packshot.
            var pathExists = await _fileOperations.ExistsAsync(artistPath.Path);

            if (pathExists)
            {
                // The stream is opened only to check its length and is disposed before returning;
                // the image refers to the file through a native URI.
                using (var stream = await _fileOperations.ReadFileStreamAsync(artistPath.Path))
                {
                    // if file managed to download completely - stream will be of significant size.
                    if (stream.Length > 1000)
                    {
                        return new BackgroundImage(BackgroundImageType.FullArtist, _fileOperations.CreateFullNativeUri(artistPath.Path));
                    }
                    else
                    {
                        Logger.Info(this, "Partial artwork download. Artist id: {0}", artistId);
                    }
                }
            }

            return null;
        }

        private async Task<BackgroundImage> LoadImageFromServiceAsync(string artistId)
        {
            if (string.IsNullOrEmpty(artistId))
            {
                return null;
            }

            // IScreen is optional. If it is not registered, or IsMonitor is false, null width and
            // height are sent; a monitor screen requests 1280 by 960.
            var largeBackgroundScreen = false;

            IScreen screen;
            Mvx.TryResolve(out screen);
            if (screen != null)
            {
                largeBackgroundScreen = screen.IsMonitor;
            }

            var artistImageResponse =
                await _musicClient.GetArtistImageUriByIdAsync(artistId, largeBackgroundScreen ? 1280 : default(int?), largeBackgroundScreen ? 960 : default(int?));

            // A null result yields null, and the caller then falls back to the packshot.
            if (artistImageResponse.Result != null)
            {
                return new BackgroundImage(BackgroundImageType.FullArtist, artistImageResponse.Result);
            }

            return null;
        }
    }
}

/*
 * Keeps one background image for the artist now playing and refreshes it whenever the player
 * reports new details. Each change is handed to the dispatcher and resolved in
 * OnPlayerDetailsChangedAsync. A streaming track with a network asks the music client for a full
 * artist image. An offline track uses a local artist artwork file if it has content. Otherwise the
 * player's own artwork is used as a scaled-up packshot. A request counter drops results that are
 * overtaken by a newer change. The image lives in a static field, so every instance shares it.
 * Reading it while it is null starts a load.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Cirrious.MvvmCross.ViewModels;
using Nokia.Music.Commands;
using Nokia.Music.Features;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Types;
using ICommand = System.Windows.Input.ICommand;
using Nokia.Music.Features.Offline;

namespace Nokia.Music.ViewModels
{
    /// <summary>
    /// ViewModel containing the artwork to display in the background
    /// </summary>
    public class BackgroundArtworkViewModel : MvxNotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Static, so one value is shared by all instances; while it is null, each read of
        /// CurrentImage starts another load.
        /// </summary>
        private static BackgroundImage _currentImage;
        /// <summary>
        /// Artist of the last image applied; a details change for that same artist is ignored.
        /// </summary>
        private string _artistId;
        /// <summary>
        /// Raised once per load so that only the newest load may write its result.
        /// </summary>
        private int _requestId;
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
                // This read still returns null; when the load finishes, the setter raises
                // PropertyChanged so bindings pick up the image.
                if (_currentImage == null)
                {
                    // Cannot wait for the task to finish as we may be on the UI thread
                    Task.Run(() => OnPlayerDetailsChangedAsync(this._player.PlayerDetails));    
                }

                return _currentImage;
            }

            private set
            {
                // Notifies only on a real change, so reapplying an equal type and URL stays
                // silent.
                if (!_currentImage.EqualsSafe(value))
                {
                    _currentImage = value;
                    RaisePropertyChanged(() => CurrentImage);
                }
            }
        }

        public BackgroundArtworkViewModel(
            IPlayer player,
            IMusicClient musicClient,
            IDeviceDetails deviceDetails,
            IDispatcher dispatcher,
            IFileOperations fileOperations,
            IOfflinePath offlinePath)
        {
            this._player = player;
            this._musicClient = musicClient;
            this._deviceDetails = deviceDetails;
            this._dispatcher = dispatcher;
            this._fileOperations = fileOperations;
            this._offlinePath = offlinePath;

            // This subscription is removed only in Dispose.
            this._player.PlayerDetailsChanged += this.OnPlayerDetailsChanged;
        }

        private void OnPlayerDetailsChanged(IPlayerDetails playerDetails)
        {
            _dispatcher.Wrap(this.OnPlayerDetailsChangedAsync(playerDetails));
        }

        private async Task OnPlayerDetailsChangedAsync(IPlayerDetails playerDetails)
        {
            // During an advert both the image and _artistId stay as they are, so the artist is
            // looked up again once the advert ends.
            if (playerDetails.Advert != null)
            {
                Logger.Info(this, "Not requesting background artwork as the current item is an advert");
                return;
            }

            // An empty artist id, or the artist already shown, skips all work.
            if (!String.IsNullOrEmpty(playerDetails.ArtistId) && playerDetails.ArtistId != this._artistId)
            {
                // If a load for artist A takes number 1 and one for B takes 2, A finishing last
                // sees 1 != 2 and is discarded.
                int requestId = Interlocked.Increment(ref this._requestId);
                // Fallback that is kept unless a better image is found below.
                BackgroundImageType type = BackgroundImageType.ScaledUpPackshot;
                Uri url = playerDetails.Artwork;

                if (playerDetails.IsStreaming)
                {
                    if (this._deviceDetails.IsNetworkAvailable)
                    {
                        var IsMonitor = false;
                        IScreen screenService;
                        if (Cirrious.CrossCore.Mvx.TryResolve(out screenService))
                        {
                            IsMonitor = screenService.IsMonitor;
                        }
                        // Only a monitor screen asks for an explicit 1280x960 size; otherwise both
                        // are null.
                        int? width = (IsMonitor?1280:(int?)null);
                        int? height = (IsMonitor?960:(int?)null);
                        Response<Uri> response = await this._musicClient.GetArtistImageUriByIdAsync(
                            playerDetails.ArtistId, width, height);
                        // With no result the packshot fallback stays.
                        if (response.Result != null)
                        {
                            type = BackgroundImageType.FullArtist;
                            url = response.Result;
                        }
                    }
                }
                else
                {
                    var pathInfo = this._offlinePath.CreateArtistArtworkPath(playerDetails.ArtistId);
                    if (await _fileOperations.ExistsAsync(pathInfo.Path))
                    {
                        using(Stream stream = await _fileOperations.ReadFileStreamAsync(pathInfo.Path))
                        {
                            // A zero-length file is treated as absent and keeps the packshot.
                            if(stream.Length > 0)
                            {
                                url = _fileOperations.CreateFullNativeUri(pathInfo.Path);
                                type = BackgroundImageType.FullArtist;
                            }
                        }
                    }
                }

                // A newer change has started meanwhile, so this result is stale.
                if (requestId != this._requestId)
                {
                    return;
                }

                // Recorded only when the image is applied, so a discarded load does not mark its
                // artist as done.
                this._artistId = playerDetails.ArtistId;
                this.CurrentImage = new BackgroundImage(type, url);
            }
        }

        public void Dispose()
        {
            this._player.PlayerDetailsChanged -= this.OnPlayerDetailsChanged;
        }
    }
}

using System;
using System.Linq;
using System.Threading.Tasks;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Library;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music;
using Nokia.Music.Private.Types;

namespace GarvaTo.Features.Cloud
{
    /// <summary>
    /// The user's song collection in the cloud: saving a song sends it to the service's collection
    /// and keeps it in the library, within the territory's track-save limit.
    /// </summary>
    public sealed class CloudManager : InitialisableLockBase, ICloudManager
    {
        private readonly IMusicClient _musicClient;
        private readonly ILibrary _library;
        private readonly ILibraryDataContext _dataContext;
        private readonly IMediaManager _mediaManager;
        private readonly ICurrentStoreConfiguration _storeConfiguration;
        private readonly IDeviceDetails _deviceDetails;
        private bool _isBusy;

        public CloudManager(IMusicClient musicClient, ILibrary library, ILibraryDataContext dataContext, IMediaManager mediaManager, ICurrentStoreConfiguration storeConfiguration, IDeviceDetails deviceDetails, IDispatcher dispatcher)
            : base(dispatcher)
        {
            _musicClient = musicClient;
            _library = library;
            _dataContext = dataContext;
            _mediaManager = mediaManager;
            _storeConfiguration = storeConfiguration;
            _deviceDetails = deviceDetails;
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            private set { SetProperty(ref _isBusy, value); }
        }

        /// <summary>
        /// Whether the territory lets songs be saved at all.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                var limit = _storeConfiguration.TrackSaveSettings;
                return limit.UnlimitedTrackSaveAllowed || limit.MaxTracksAllowed > 0;
            }
        }

        protected override async Task<bool> InitialiseCore()
        {
            return await _library.InitialiseAsync();
        }

        public async Task<CloudResult> AddSong(ISong song)
        {
            await InitialiseAsync();
            var limit = _storeConfiguration.TrackSaveSettings;
            if (!limit.UnlimitedTrackSaveAllowed && _library.Songs.Count >= limit.MaxTracksAllowed)
            {
                return new CloudResult(CloudStatus.LimitReached);
            }

            return await SendAsync(song, () =>
            {
                _dataContext.SaveSong(song, null, null);
                _library.Add(song);
            });
        }

        public async Task<CloudResult> RemoveSong(ISong song)
        {
            await InitialiseAsync();
            _dataContext.DeleteSong(song);
            _library.Remove(song);
            await _mediaManager.Remove(song, false);
            return new CloudResult(CloudStatus.Ok);
        }

        /// <summary>
        /// Empties the collection on the device (the service keeps its copy).
        /// </summary>
        public async Task<CloudResult> Clear()
        {
            await InitialiseAsync();
            foreach (var song in _library.Songs.ToArray())
            {
                await RemoveSong(song);
            }

            _library.Clear();
            return new CloudResult(CloudStatus.Ok);
        }

        public async Task RetryDownload(ISong song)
        {
            await _mediaManager.RetryDownload(song.Id, song);
        }

        private async Task<CloudResult> SendAsync(ISong song, Action onSent)
        {
            if (!_deviceDetails.IsNetworkAvailable)
            {
                return new CloudResult(CloudStatus.NoNetwork);
            }

            IsBusy = true;
            try
            {
                var response = await _musicClient.UpdateUserCollectionAsync(new[] { song.ToPlaylistItem().Item }, true, ClientType.Android);
                if (!response.Succeeded)
                {
                    Logger.Warning(this, "Saving {0} to the collection failed: {1}", song.Id, response.StatusCode);
                    return new CloudResult(response.Error is NetworkLimitedException ? CloudStatus.LimitedNetwork : response.Error is NetworkUnavailableException ? CloudStatus.NoNetwork : CloudStatus.ServiceError, "CM1");
                }

                onSent();
                return new CloudResult(CloudStatus.Ok);
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}

/*
 * Chooses and builds the provider for a radio playable from three cases: an offline mix, a shared
 * mix, or a mix described by its own data. The constructor stores the services each provider needs
 * and reads three translated captions once. These fields are then handed unchanged to
 * OfflineMixPlaylistProvider or to one of two DynamicApiPlaylistProvider constructors.
 */
namespace GarvaTo.Features.Playlists.PlaylistProviders
{
    using GarvaTo.Features.Advertising;
    using GarvaTo.Features.Account;
    using GarvaTo.Features.ClientSpecific;
    using GarvaTo.Features.Environment;
    using GarvaTo.Features.Errors;
    using GarvaTo.Features.Extensions;
    using GarvaTo.Features.Offline;
    using GarvaTo.Features.Offline.Extensions;
    using GarvaTo.Features.Playables;
    using GarvaTo.Features.RadioData;
    using GarvaTo.Strings;
    using Newtonsoft.Json.Linq;
    using Nokia.Music.Features.Helpers;

    public class RadioPlaylistProviderFactory : IRadioPlaylistProviderFactory
    {
        private readonly IAccount _account;
        private readonly IDispatcher _dispatcher;
        private readonly IFileOperations _fileOperations;
        private readonly IMusicClient _musicClient;
        private readonly IMusicDataContext _musicDataContext;
        private readonly IOfflineTrackEncryptor _offlineTrackEncryptor;
        private readonly IAdvertisingController _advertisingController;
        private readonly IOfflinePath _offlinePath;
        private readonly ICurrentStoreConfiguration _storeConfiguration;
        private readonly IErrorLogStore _errorLogStore;
        private readonly IDeviceDetails _deviceDetails;
        private readonly IApplicationSettings _applicationSettings;
        /// <summary>
        /// The empty-string initializer is always replaced by the constructor with the advert
        /// header caption.
        /// </summary>
        private readonly string _advertistingTitle = string.Empty;
        private readonly string _mixShareTitle;
        private readonly string _playme;

        /// <summary>
        /// None of the services is null-checked here. The captions are read from Translation once,
        /// so later changes to those values do not reach providers built by this instance.
        /// </summary>
        public RadioPlaylistProviderFactory(IDispatcher dispatcher, IAccount account, IMusicDataContext musicDataContext, IMusicClient musicClient, IFileOperations fileOperations, IOfflineTrackEncryptor offlineTrackEncryptor, IAdvertisingController advertisingController, IOfflinePath offlinePath, IErrorLogStore errorLogStore, ICurrentStoreConfiguration storeConfiguration, IDeviceDetails deviceDetails, IApplicationSettings applicationSettings)
        {
            _dispatcher = dispatcher;
            _account = account;
            _musicDataContext = musicDataContext;
            _musicClient = musicClient;
            _fileOperations = fileOperations;
            _offlineTrackEncryptor = offlineTrackEncryptor;
            _advertisingController = advertisingController;
            _errorLogStore = errorLogStore;
            _storeConfiguration = storeConfiguration;
            _deviceDetails = deviceDetails;
            _offlinePath = offlinePath;
            _applicationSettings = applicationSettings;
            _advertistingTitle = Translation.C_AdvertHeader;
            _mixShareTitle = Translation.C_MixSharePlayerTitle;
            _playme = Translation.C_PlayMeButton;
        }

        public IPlaylistProvider BuildPlaylistProvider(RadioPlayable playable)
        {
            // This check runs first, so a non-streaming playable becomes an offline mix even if it
            // carries a ShareId.
            if (!playable.IsStreaming)
            {
                return new OfflineMixPlaylistProvider(playable.ToMix(), _dispatcher, _musicDataContext, _fileOperations, _offlineTrackEncryptor, _offlinePath);
            }

            // A shared mix is rebuilt from its ShareId, its name and its IsOfflineDownload flag;
            // this overload receives no advertising controller.
            if (!string.IsNullOrEmpty(playable.ShareId))
            {
                return new DynamicApiPlaylistProvider(_dispatcher, _musicDataContext, _musicClient, _account, _deviceDetails, _storeConfiguration, _applicationSettings, playable.ShareId, null, playable.Name, playable.IsOfflineDownload, _errorLogStore, _playme, _mixShareTitle, _advertistingTitle, null);
            }

            // The remaining streaming playables are rebuilt from their Data and their 200-pixel
            // thumbnail, and only this branch passes the advertising controller. Example:
            // IsStreaming true with an empty ShareId lands here.
            return new DynamicApiPlaylistProvider(_dispatcher, _musicDataContext, _musicClient, _account, _deviceDetails, _storeConfiguration, _applicationSettings, playable.Name, _errorLogStore, _playme, _mixShareTitle, _advertistingTitle, null, false, null, playable.Data, playable.Thumb200Uri, _advertisingController);
        }
    }
}

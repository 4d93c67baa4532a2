/*
 * Chooses a playlist provider for a radio playable. A non-streaming playable gets an offline
 * provider that reads downloaded, encrypted files. A streaming playable with a share id gets a
 * dynamic provider built from that id. Any other streaming playable gets a dynamic provider built
 * from its seeds. The injected services and the translated titles are held for the factory's
 * lifetime and passed to every provider it builds.
 */
using System.Linq;
using Nokia.Music.Features.Playables;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Environment;
using Nokia.Music.Features.RadioData;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Errors;
using Nokia.Music.Features.Advertising;
using Nokia.Music.Features.Offline;
using Nokia.Music.Features.Extensions;

namespace Nokia.Music.Features.Playlists.PlaylistProviders
{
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
        private readonly string _mixShareTitle;
        private readonly string _playme;
        /// <summary>
        /// The string.Empty initialiser is always replaced by the translated advert header in the
        /// constructor.
        /// </summary>
        private readonly string _advertisingTitle = string.Empty;

        public RadioPlaylistProviderFactory(IDispatcher dispatcher, IAccount account, 
            IMusicDataContext musicDataContext, IMusicClient musicClient, 
            IFileOperations fileOperations, IOfflineTrackEncryptor offlineTrackEncryptor, IAdvertisingController advertisingController, IOfflinePath offlinePath,
            IErrorLogStore errorLogStore, ICurrentStoreConfiguration storeConfiguration, 
            IDeviceDetails deviceDetails)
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
            // The translations are read once here, so every provider this factory creates receives
            // the same text.
            _advertisingTitle = Music.Strings.Translation.C_AdvertHeader;
            _mixShareTitle = Music.Strings.Translation.C_MixSharePlayerTitle;
            _playme = Music.Strings.Translation.C_PlayMeButton;
        }

        /// <summary>
        /// The checks run in order, so the first matching branch wins.
        /// </summary>
        public IPlaylistProvider BuildPlaylistProvider(RadioPlayable playable)
        {
            // The streaming check comes first, so a non-streaming playable goes offline even if it
            // also carries a ShareId.
            if (!playable.IsStreaming){
                return new OfflineMixPlaylistProvider(playable.ToMix(), _dispatcher, _musicDataContext, _fileOperations, _offlineTrackEncryptor, _offlinePath);
            }

            // If the Mix comes from a ShareId, it should not load new listinos, 
            // Therefore we use a special Playlist Provider for ShareId Mixes
            if (!string.IsNullOrEmpty(playable.ShareId))
            {
                // The share branch passes the share id and a null positional argument, and does
                // not pass the advertising controller or thumbnail that the seeded branch below
                // supplies.
                return new DynamicApiPlaylistProvider(_dispatcher, _musicDataContext, _musicClient, _account, _deviceDetails, _storeConfiguration, 
                    playable.ShareId, null, playable.Name, playable.IsOfflineDownload, _errorLogStore,  _playme, _mixShareTitle, _advertisingTitle); 
            }

            // The seeded constructor: playable.Name is the station name and the playable's data
            // its seeds. The C_PlayMeButton text is passed as the PlayMe translation, as in the share
            // branch.
            return new DynamicApiPlaylistProvider(_dispatcher, _musicDataContext, _musicClient, _account, _deviceDetails,
                _storeConfiguration,
                localisedPlayMeName: playable.Name,errorLogStore: _errorLogStore, playmeTranslation:_playme, mixShareTitleTranslation: _mixShareTitle, advertisingTitle: _advertisingTitle, seeds: playable.Data, thumb200Uri: playable.Thumb200Uri, advertisingController: _advertisingController);
        }
    }
}

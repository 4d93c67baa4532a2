/*
 * Picks and sets up the playlist provider that foreground playback uses for a mix, a tag or a
 * radio station, taking every collaborator from the DependencyInjection kernels. Offline mixes get
 * an OfflinePlaylistProvider. Music-folder, happenings and dynamic stations get a new
 * PlayMePlaylistProviderAdapter from ConstructPlayMeAdapter. Radio stations get the kernel's radio
 * playlist provider. Apart from their early returns, all three public methods end the same way:
 * choose an IStationProvider by source type, set Rules, StationProvider and StationId, and return
 * the provider. The tag path hands off to ConstructPlaylistFromMix when the tag carries a mix
 * string, and a null tag or station yields the kernel's no-track provider.
 */
using System;
using Nokia.Media.AudioAgent;
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Media.AudioAgent.Core.Models;
using Nokia.Media.AudioAgent.Core.Models.Radio;
using Nokia.Service.Media.Types.Radio;

namespace Nokia.Media.MusicClient.Models.Radio
{
    /// <summary>
    /// Holds no state of its own; each call asks the kernels for collaborators, while adapters and
    /// PlayMeStationProvider instances are created fresh on every call.
    /// </summary>
    internal class ForegroundPlaylistProviderFactory : IPlaylistProviderFactory
    {
        #region IPlaylistProviderFactory Members

        /// <summary>
        /// Constructs a playlist from a mix.
        /// </summary>
        /// <param name="mix">The mix.</param>
        /// <returns>The playlist.</returns>
        public IPlaylistProvider ConstructPlaylistFromMix(Music.Types.Mix mix)
        {
            // Offline mixes never reach the type switch, so this method does not assign
            // StationProvider or StationId for them; the mix itself goes to the constructor
            // instead.
            if (mix.IsOffline)
            {
                var radio = new Nokia.Media.AudioAgent.Core.Models.Radio.OfflinePlaylistProvider(
                    mix,
                    DependencyInjection.Kernel_History.Get(),
                    DependencyInjection.Kernel_OfflineRadio.Get(),
                    DependencyInjection.Kernel_MusicClientLogger.Get())
                {
                    Rules = DependencyInjection.Kernel_RadioRules.Get(),
                    UserEventFactory = DependencyInjection.Kernel_UserEventFactory.Get(),
                    MediaCache = DependencyInjection.Kernel_MediaCache.Get(),
                    ApplicationCulture = DependencyInjection.Kernel_ApplicationCulture.Get(),
                    RepositoryProvider = DependencyInjection.Kernel_RadioDataRepositoryProvider.Get(),
                    BackgroundAuthorisationProvider = DependencyInjection.Kernel_BackgroundAuthorisationProvider.Get(),
                    BackgroundDispatcher = DependencyInjection.Kernel_Dispatcher.Get(),
                    ClientSharedSettingsProvider = DependencyInjection.Kernel_ClientSharedSettingsProvider.Get(),
                    DeviceInfo = DependencyInjection.Kernel_DeviceInfo.Get(),
                    GeoProvider = DependencyInjection.Kernel_GeoProvider.Get(),
                    MusicApiFactory = DependencyInjection.Kernel_MusicClientFactory.Get(),
                    StoreSettings = DependencyInjection.Kernel_StoreSettings.Get(),
                    UserLocationPermission = DependencyInjection.Kernel_UserLocationPermission.Get(),
                    VersionModel = DependencyInjection.Kernel_VersionModel.Get(),
                    Serialiser = DependencyInjection.Kernel_Serialiser.Get(),
                    Events = DependencyInjection.Kernel_PlayerEventsManager.Get()
                };

                return radio;
            }
            
            IPlaylistProvider playMePlaylistProviderAdapter;

            // Only folder, happenings and radio-station types are accepted here; any other type,
            // catalog stations included, throws.
            switch (mix.Type())
            {
                // Folder and happenings mixes build identical PlayMe adapters over the whole mix,
                // each with its own new PlayMeStationProvider.
                case MusicSourceType.MusicFolderStation:
                    playMePlaylistProviderAdapter = ConstructPlayMeAdapter(mix);
                    playMePlaylistProviderAdapter.StationProvider = new PlayMeStationProvider();
                    break;
                case MusicSourceType.Happenings:
                    playMePlaylistProviderAdapter = ConstructPlayMeAdapter(mix);
                    playMePlaylistProviderAdapter.StationProvider = new PlayMeStationProvider();
                    break;
                case MusicSourceType.RadioStation:
                    // The radio-station provider never receives the mix object; it only learns
                    // which station to play from StationId, set below to mix.Id.
                    playMePlaylistProviderAdapter = DependencyInjection.Kernel_RadioPlaylistProvider.Get();
                    playMePlaylistProviderAdapter.StationProvider = DependencyInjection.Kernel_GarvaToStationProvider.Get();
                    break;
                default:
                    throw new InvalidOperationException("Method only supports playme and artist at the moment.");
            }

            // Shared tail for every online mix, run after the switch has set StationProvider.
            playMePlaylistProviderAdapter.Rules = DependencyInjection.Kernel_RadioRules.Get();
            playMePlaylistProviderAdapter.StationId = mix.Id;
            return playMePlaylistProviderAdapter;
        }

        /// <summary>
        /// Constructs the coresspding IPlaylistProvider given the station type
        /// </summary>
        /// <param name="tag">The tag</param>
        /// <returns>The IPlaylistProvider matching the specified station</returns>
        public IPlaylistProvider ConstructPlaylistProviderFromTag(TagData tag)
        {
            if (tag == null)
            {
                // A null tag yields a provider rather than an exception, so callers need no null
                // check of their own.
                return DependencyInjection.Kernel_NoTrackPlaylistProvider.Get();
            }

            if (tag.Type == MusicSourceType.LocalMusicStation)
            {
                // Local music returns the kernel provider as it is; Rules, StationProvider and
                // StationId are not set on this path.
                return DependencyInjection.Kernel_LocalPlaylistProvider.Get();
            }

            // eg create custom or playme
            if (!string.IsNullOrEmpty(tag.MixString))
            {
                // A non-empty mix string outranks tag.Type: the tag becomes a mix and
                // ConstructPlaylistFromMix does all the work, so an offline mix can come back from
                // this path as an offline provider.
                var mix = tag.ToMix();
                return ConstructPlaylistFromMix(mix);
            }

            IPlaylistProvider provider;

            if (tag.Type.IsDynamicType())
            {
                // Dynamic types get a bare mix holding only name and share id, plus the tag's
                // session id; this is the only call in the file that passes a session id.
                var mix = new Music.Types.Mix { Name = tag.StationName, ShareId = tag.ShareId };
                provider = ConstructPlayMeAdapter(mix, tag.SessionId);
            }
            else
            {
                provider = DependencyInjection.Kernel_RadioPlaylistProvider.Get();
            }

            IStationProvider stationProvider;

            // The station provider follows tag.Type on its own, separate from the provider choice
            // above; any type outside these cases throws even though a provider was already
            // fetched.
            switch (tag.Type)
            {
                case MusicSourceType.RadioStation:
                    var garvaToStationProvider = DependencyInjection.Kernel_GarvaToStationProvider.Get();
                    stationProvider = garvaToStationProvider;
                    break;
                case MusicSourceType.MusicCatalogStation:
                    stationProvider = DependencyInjection.Kernel_PreviewStationProvider.Get();
                    break;
                case MusicSourceType.MusicFolderStation:
                case MusicSourceType.Happenings:
                    stationProvider = new PlayMeStationProvider();
                    break;
                default:
                    throw new InvalidOperationException("Invalid station type specified");
            }

            provider.Rules = DependencyInjection.Kernel_RadioRules.Get();
            provider.StationProvider = stationProvider;
            // The station id comes from the tag, not from a mix.
            provider.StationId = tag.StationId;
            return provider;
        }

        /// <summary>
        /// Same shape as the tag path, driven by an IRadioStation: its type and its runtime class
        /// choose the provider, and its type alone chooses the station provider.
        /// </summary>
        public IPlaylistProvider ConstructRadioStationPlaylistProvider(IRadioStation radioStation)
        {
            if (radioStation == null)
            {
                return DependencyInjection.Kernel_NoTrackPlaylistProvider.Get();
            }

            IPlaylistProvider adapter;

            if (radioStation.Type == MusicSourceType.Happenings)
            {
                var playme = radioStation as PlayMeRadioStation;
                // A happenings station that is not a PlayMeRadioStation still gets an adapter,
                // just with a null ShareId.
                var shareId = playme != null ? playme.ShareId : null;
                var mix = new Music.Types.Mix {Name = radioStation.Name, ShareId = shareId};
                adapter = ConstructPlayMeAdapter(mix);
            }
            else if (!radioStation.IsOffline && (radioStation is CreateRadioStation))
            {
                // Only online CreateRadioStation instances get here; offline ones fall through to
                // the kernel radio provider. Seeds come from Artists, or from ArtistsFromId() when
                // Artists is null.
                var createStation = radioStation as CreateRadioStation;

                var mix = new Music.Types.Mix
                {
                    Seeds = (createStation.Artists ?? createStation.ArtistsFromId()).ToSeedCollection()                    
                };

                // A null, empty or whitespace name leaves mix.Name at its default.
                if (!string.IsNullOrWhiteSpace(createStation.Name))
                {
                    mix.Name = createStation.Name;
                }

                adapter = ConstructPlayMeAdapter(mix);
            }
            else
            {
                adapter = DependencyInjection.Kernel_RadioPlaylistProvider.Get();
            }

            IStationProvider stationProvider;

            // The switch is on Type, not class, so a CreateRadioStation gets a PlayMe adapter
            // above but a station provider chosen by its Type, and an unlisted type throws.
            switch (radioStation.Type)
            {
                case MusicSourceType.RadioStation:
                    var garvaToStationProvider = DependencyInjection.Kernel_GarvaToStationProvider.Get();
                    stationProvider = garvaToStationProvider;
                    break;
                case MusicSourceType.MusicCatalogStation:
                    stationProvider = DependencyInjection.Kernel_PreviewStationProvider.Get();
                    break;
                case MusicSourceType.MusicFolderStation:
                case MusicSourceType.Happenings:
                    stationProvider = new PlayMeStationProvider();
                    break;
                default:
                    throw new InvalidOperationException("Invalid station type specified");
            }

            adapter.Rules = DependencyInjection.Kernel_RadioRules.Get();
            adapter.StationProvider = stationProvider;
            adapter.StationId = radioStation.Id;
            return adapter;
        }

        #endregion

        /// <summary>
        /// Builds a new adapter over the mix on each call; sessionId defaults to null. Rules is not
        /// set here, and every caller assigns it afterwards. The property list mirrors the offline
        /// provider's, but here the logger is set as ClientLogger rather than passed to the
        /// constructor, and the constructor also takes the common data context, high-quality model
        /// and network information.
        /// </summary>
        private static PlayMePlaylistProviderAdapter ConstructPlayMeAdapter(Music.Types.Mix mix, string sessionId = null)
        {
            var provider = new PlayMePlaylistProviderAdapter(
                DependencyInjection.Kernel_RadioDataRepositoryProvider.Get(),
                DependencyInjection.Kernel_CommonDataContext.Get(),
                DependencyInjection.Kernel_HighQualityModel.Get(),
                mix,
                sessionId,
                DependencyInjection.Kernel_History.Get(),
                DependencyInjection.Kernel_DeviceNetworkInformation.Get())
            {
                ApplicationCulture = DependencyInjection.Kernel_ApplicationCulture.Get(),
                BackgroundAuthorisationProvider = DependencyInjection.Kernel_BackgroundAuthorisationProvider.Get(),
                BackgroundDispatcher = DependencyInjection.Kernel_Dispatcher.Get(),
                ClientSharedSettingsProvider = DependencyInjection.Kernel_ClientSharedSettingsProvider.Get(),
                DeviceInfo = DependencyInjection.Kernel_DeviceInfo.Get(),
                GeoProvider = DependencyInjection.Kernel_GeoProvider.Get(),
                MusicApiFactory = DependencyInjection.Kernel_MusicClientFactory.Get(),
                StoreSettings = DependencyInjection.Kernel_StoreSettings.Get(),
                UserLocationPermission = DependencyInjection.Kernel_UserLocationPermission.Get(),
                VersionModel = DependencyInjection.Kernel_VersionModel.Get(),
                ClientLogger = DependencyInjection.Kernel_MusicClientLogger.Get(),
                Serialiser = DependencyInjection.Kernel_Serialiser.Get(),
                Events = DependencyInjection.Kernel_PlayerEventsManager.Get(),
                UserEventFactory = DependencyInjection.Kernel_UserEventFactory.Get(),
                MediaCache = DependencyInjection.Kernel_MediaCache.Get()
            };

            return provider;
        }
    }
}

/*
 * Chooses and wires the IPlaylistProvider for a mix, a tag or a radio station. Each entry point
 * first picks the provider object: the offline provider, a PlayMe adapter or the radio provider,
 * or the no-track or local provider for null or local input. It then assigns Rules,
 * StationProvider and StationId from Kernel_* accessors or from objects built here. A tag carrying
 * a mix string is routed through ConstructPlaylistFromMix, so both paths follow that method's
 * rules. The provider and the station provider are chosen by separate tests, so one input can pair
 * a PlayMe adapter with a different station provider.
 */
using System;
using Nokia.Media.AudioAgent.Core.DependencyInjection;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Media.AudioAgent.Core.Models;
using Nokia.Media.AudioAgent.Core.Models.Radio;
using Nokia.Music.Types;
using Nokia.Service.Media.Types.Radio;

namespace Nokia.Media.AudioAgent.Core
{
    public class PlaylistProviderFactory : IPlaylistProviderFactory
    {
        /// <summary>
        /// An offline mix returns at once, with its dependencies set on the offline provider, which
        /// gets the mix itself through its constructor. StationProvider and StationId are assigned
        /// only on the online branches below.
        /// </summary>
        public IPlaylistProvider ConstructPlaylistFromMix(Mix mix)
        {
            if (mix.IsOffline)
            {
                return new OfflinePlaylistProvider(mix, Kernel_History.Get(0), Kernel_OfflineCore.Get(0), Kernel_MusicClientLogger.Get(0))
                {
                    Rules = Kernel_RadioRules.Get(0),
                    UserEventFactory = Kernel_UserEventFactory.Get(0),
                    MediaCache = Kernel_MediaCache.Get(0),
                    ApplicationCulture = Kernel_ApplicationCulture.Get(0),
                    RepositoryProvider = Kernel_RadioDataRepositoryProvider.Get(0),
                    BackgroundAuthorisationProvider = Kernel_BackgroundAuthorisationProvider.Get(0),
                    BackgroundDispatcher = Kernel_Dispatcher.Get(0),
                    ClientSharedSettingsProvider = Kernel_ClientSharedSettingsProvider.Get(0),
                    DeviceInfo = Kernel_DeviceInfo.Get(0),
                    GeoProvider = Kernel_GeoProvider.Get(0),
                    MusicApiFactory = Kernel_MusicClientFactory.Get(0),
                    StoreSettings = Kernel_StoreSettings.Get(0),
                    UserLocationPermission = Kernel_UserLocationPermission.Get(0),
                    VersionModel = Kernel_VersionModel.Get(0),
                    Serialiser = Kernel_Serialiser.Get(0),
                    Events = Kernel_PlayerEventsManager.Get(0)
                };
            }

            IPlaylistProvider playlistProvider;
            // The Mix.Type() result selects the provider. PlayMe and Artist get a PlayMe adapter
            // with a new PlayMeStationProvider; Mix gets the radio provider with
            // Kernel_GarvaToStationProvider.
            switch (mix.Type())
            {
                case MusicSourceType.PlayMe:
                case MusicSourceType.Artist:
                    playlistProvider = ConstructPlayMeAdapter(mix);
                    playlistProvider.StationProvider = new PlayMeStationProvider();
                    break;
                case MusicSourceType.Mix:
                    playlistProvider = Kernel_RadioPlaylistProvider.Get(0);
                    playlistProvider.StationProvider = Kernel_GarvaToStationProvider.Get(0);
                    break;
                default:
                    // Preview, LocalMedia and any other type throw InvalidOperationException on
                    // this path, even though the tag and station paths accept Preview.
                    throw new InvalidOperationException("Method only supports playme and artist at the moment.");
            }

            // Rules and StationId are set after the switch, so both online branches get them;
            // StationId is the mix Id.
            playlistProvider.Rules = Kernel_RadioRules.Get(0);
            playlistProvider.StationId = mix.Id;

            return playlistProvider;
        }

        /// <summary>
        /// The tests run in order: null, local media, a non-empty mix string, then the station
        /// type. The first test that matches decides the result.
        /// </summary>
        public IPlaylistProvider ConstructPlaylistProviderFromTag(TagData tag)
        {
            if (tag == null)
            {
                return Kernel_NoTrackPlaylistProvider.Get(0);
            }

            if (tag.Type == MusicSourceType.LocalMedia)
            {
                return Kernel_LocalPlaylistProvider.Get(0);
            }

            // A tag with a mix string is rebuilt as a Mix and handled entirely by
            // ConstructPlaylistFromMix. So an offline mix gives the offline provider there, and an
            // unsupported type such as Preview throws there.
            if (!string.IsNullOrEmpty(tag.MixString))
            {
                var mix = tag.ToMix();
                return ConstructPlaylistFromMix(mix);
            }

            IPlaylistProvider playlistProvider;
            // Dynamic types get a PlayMe adapter whose mix carries only the tag's station name and
            // share id, plus the tag's session id. Other types get the radio provider.
            if (tag.Type.IsDynamicType())
            {
                var mix = new Mix
                {
                    Name = tag.StationName,
                    ShareId = tag.ShareId
                };

                var adapter = ConstructPlayMeAdapter(mix, tag.SessionId);
                playlistProvider = adapter;
            }
            else
            {
                playlistProvider = Kernel_RadioPlaylistProvider.Get(0);
            }

            // The station provider is chosen from the tag type, independently of the provider
            // picked above; Preview maps to the preview station provider.
            IStationProvider stationProvider;
            switch (tag.Type)
            {
                case MusicSourceType.Artist:
                case MusicSourceType.PlayMe:
                    stationProvider = new PlayMeStationProvider();
                    break;
                case MusicSourceType.Mix:
                    stationProvider = Kernel_GarvaToStationProvider.Get(0);
                    break;
                case MusicSourceType.Preview:
                    stationProvider = Kernel_PreviewStationProvider.Get(0);
                    break;
                default:
                    // For an unlisted type the exception is thrown after a provider was already
                    // obtained above, and that provider is not returned.
                    throw new InvalidOperationException("Invalid station type specified");
            }

            playlistProvider.Rules = Kernel_RadioRules.Get(0);
            playlistProvider.StationProvider = stationProvider;
            playlistProvider.StationId = tag.StationId;

            return playlistProvider;
        }

        /// <summary>
        /// Follows the same shape as the tag path, with a PlayMe branch, an online created-station
        /// branch and a plain radio branch; StationId comes from the station's Id.
        /// </summary>
        public IPlaylistProvider ConstructRadioStationPlaylistProvider(IRadioStation radioStation)
        {
            if (radioStation == null)
            {
                return Kernel_NoTrackPlaylistProvider.Get(0);
            }
            IPlaylistProvider playlistProvider;
            if (radioStation.Type == MusicSourceType.PlayMe)
            {
                // ShareId is copied only when the station really is a PlayMeRadioStation; any
                // other PlayMe-typed station gives a null ShareId.
                var playMeStation = radioStation as PlayMeRadioStation;

                var mix = new Mix
                {
                    Name = radioStation.Name,
                    ShareId = playMeStation != null ? playMeStation.ShareId : null
                };

                var adapter = ConstructPlayMeAdapter(mix);
                playlistProvider = adapter;
            }
            else if (!radioStation.IsOffline && radioStation is CreateRadioStation)
            {
                var createStation = radioStation as CreateRadioStation;

                // Seeds come from Artists when that is set, and otherwise from ArtistsFromId().
                var mix = new Mix
                {
                    Seeds = (createStation.Artists ?? createStation.ArtistsFromId()).ToSeedCollection()
                };

                // If the station name is null, empty or whitespace, the mix is left without a
                // name.
                if (!String.IsNullOrWhiteSpace(createStation.Name))
                {
                    mix.Name = createStation.Name;
                }

                var adapter = ConstructPlayMeAdapter(mix);
                playlistProvider = adapter;
            }
            else
            {
                playlistProvider = Kernel_RadioPlaylistProvider.Get(0);
            }

            // Example: an online CreateRadioStation of type Mix took the PlayMe adapter branch
            // above, and here it gets Kernel_GarvaToStationProvider.
            IStationProvider stationProvider;
            switch (radioStation.Type)
            {
                case MusicSourceType.Artist:
                case MusicSourceType.PlayMe:
                    stationProvider = new PlayMeStationProvider();
                    break;
                case MusicSourceType.Mix:
                    stationProvider = Kernel_GarvaToStationProvider.Get(0);
                    break;
                case MusicSourceType.Preview:
                    stationProvider = Kernel_PreviewStationProvider.Get(0);
                    break;
                default:
                    throw new InvalidOperationException("Invalid station type specified");
            }

            playlistProvider.Rules = Kernel_RadioRules.Get(0);
            playlistProvider.StationProvider = stationProvider;
            playlistProvider.StationId = radioStation.Id;

            return playlistProvider;
        }

        /// <summary>
        /// Builds the PlayMe adapter with its constructor and property dependencies but leaves
        /// Rules, StationProvider and StationId to the caller. sessionId is null unless the tag
        /// path passes one.
        /// </summary>
        private static PlayMePlaylistProviderAdapter ConstructPlayMeAdapter(Mix mix, string sessionId = null)
        {
            return new PlayMePlaylistProviderAdapter(Kernel_RadioDataRepositoryProvider.Get(0),
                                                    Kernel_CommonDataContext.Get(0),
                                                    Kernel_HighQualityModel.Get(0),
                                                    mix, sessionId,
                                                    Kernel_History.Get(0),
                                                    Kernel_DeviceNetworkInformation.Get(0))
            {
                ApplicationCulture = Kernel_ApplicationCulture.Get(0),
                BackgroundAuthorisationProvider = Kernel_BackgroundAuthorisationProvider.Get(0),
                BackgroundDispatcher = Kernel_Dispatcher.Get(0),
                ClientSharedSettingsProvider = Kernel_ClientSharedSettingsProvider.Get(0),
                DeviceInfo = Kernel_DeviceInfo.Get(0),
                GeoProvider = Kernel_GeoProvider.Get(0),
                MusicApiFactory = Kernel_MusicClientFactory.Get(0),
                StoreSettings = Kernel_StoreSettings.Get(0),
                UserLocationPermission = Kernel_UserLocationPermission.Get(0),
                VersionModel = Kernel_VersionModel.Get(0),
                ClientLogger = Kernel_MusicClientLogger.Get(0),
                Serialiser = Kernel_Serialiser.Get(0),
                Events = Kernel_PlayerEventsManager.Get(0),
                UserEventFactory = Kernel_UserEventFactory.Get(0),
                MediaCache = Kernel_MediaCache.Get(0)
            };
        }
    }
}

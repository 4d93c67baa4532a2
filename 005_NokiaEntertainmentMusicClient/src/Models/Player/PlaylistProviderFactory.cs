/*
 * Turns a seed collection or a stored radio station into the playlist provider that will feed the
 * player, choosing between a local-music queue, a PlayMe mix, a GarvaTo mix and an offline radio
 * station. BuildPlaylistProviderAsync works from seed types and a streaming flag, while
 * BuildPlaylistProvider works from a saved station's download status and kind. Both paths that
 * build a PlayMe mix from artist names also record a CreatedRadio station through
 * RadioDataContext, inserting it the first time and refreshing its LastPlayed afterwards.
 * Providers come from Kernel_ accessors and are then configured before being returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Image;
using Nokia.Entertainment.Music.Client.Models.MyMusic;
using Nokia.Entertainment.Music.Client.Models.Premium;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Entertainment.Music.Client.Models.Radio.Mix;
using GarvaToPlaylistProvider = Nokia.Entertainment.Music.Client.Models.Radio.Mix.GarvaToPlaylistProvider;
using Nokia.Entertainment.Music.Client.Models.Radio.Offline;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Platform;
using Nokia.Music.Private;
using Nokia.Music.Private.Types;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.Models.Player
{
    /// <summary>
    /// Used to create instances of different types of playlist provider.
    /// </summary>
    internal sealed class PlaylistProviderFactory : ITabletPlaylistProviderFactory, IPlaylistProviderBuilder
    {
        /// <summary>
        /// Set by the injector; the async seed path, EnsureCreateRadioExists and
        /// BuildPlaylistProvider read it, so it must be assigned before any build call.
        /// </summary>
        [Inject]
        public IRadioDataContext RadioDataContext { private get; set; }
        [Inject]
        public IArtistImageProvider ArtistImageProvider { private get; set; }
        [Inject]
        public IAudioQualityManager AudioQualityManager { private get; set; }

        /// <summary>
        /// Chooses a provider by seed type, in priority order: any audiobook album seed wins, then
        /// an all-Unknown or user collection (PlayMe), then the first Playlist seed, and otherwise the
        /// Artist seeds. isStreamingPlaylist picks between the online and downloaded variant of
        /// each branch.
        /// </summary>
        public async Task<IPlaylistProvider> BuildPlaylistProviderAsync(SeedCollection seeds, bool isStreamingPlaylist, RadioPlaySource radioPlaySource, string trackId = null)
        {
            // A null collection is rejected up front, because every branch below enumerates it.
            if (seeds == null)
            {
                throw new ArgumentNullException("seeds");
            }

            // Any FileId seed, wherever it sits in the collection, takes priority over all other
            // seed types.
            if (seeds.FirstOrDefault(x => x.Type == SeedType.FileId) != null)
            {
                // The queue is configured with trackId and the full seed collection before it is
                // returned, so callers get it ready to play.
                var myMusicQueue = Kernel_MyMusicQueue.Get();
                await myMusicQueue.ConfigureAsync(trackId, seeds);

                return myMusicQueue;
            }

            // All() is true for an empty collection, so no seeds at all also takes the PlayMe
            // branch, or throws when not streaming.
            if (seeds.All(x => x.Type == SeedType.Unknown || x.Type == SeedType.UserId))
            {
                if (isStreamingPlaylist)
                {
                    // The mix starts from the user's seed (the play session needs one) with the
                    // default PlayMe title.
                    return ConstructPlayMe(Translation.PlayMeButton, seeds);
                }

                throw new NotSupportedException("Offline PlayMe is not supported");

            }

            // Only the first MixId seed is used; any further MixId or artist seeds are ignored on
            // this branch.
            var seed = seeds.FirstOrDefault(x => x.Type == SeedType.MixId);
            if (seed != null)
            {
                if (isStreamingPlaylist)
                {
                    var mixProvider = (GarvaToPlaylistProvider)Kernel_GarvaToPlaylistProvider.Get();
                    mixProvider.Configure(seed.Data);
                    return mixProvider;
                }
                else
                {
                    // Offline mixes are read back from storage by the seed's data, and the result
                    // is assigned to the provider without a null check.
                    var radioStation = await RadioDataContext.ReadOfflineRadioStation(seed.Data);

                    var provider = (OfflineRadioPlaylistProvider)Kernel_OfflineRadioPlaylistProvider.Get();
                    provider.RadioStation = radioStation;
                    return provider;
                }
            }
            else
            {
                // Seeds of any type other than ArtistName are dropped here. For seeds "A" and "B"
                // the list is ["A", "B"].
                var artistSeeds = seeds.Where(x => x.Type == SeedType.ArtistName).ToList();
                var artistNames = artistSeeds.Select(x => x.Data).ToList();

                if (isStreamingPlaylist)
                {
                    // A fresh collection holding only the artist seeds is passed on, so the mix
                    // and its title both see the filtered set.
                    var seedCollection = new SeedCollection(artistSeeds.ToArray());
                    var name = ToArtistNameString(seedCollection);
                    var playMe = ConstructPlayMe(name, seedCollection);

                    // Awaited here, so the created-radio record exists or is refreshed before the
                    // provider is returned.
                    await EnsureCreateRadioExists(playMe.Name, artistNames);
                    return playMe;
                }
                else
                {
                    var radioStation = await RadioDataContext.ReadOfflineRadioStation(artistNames);

                    var provider = (OfflineRadioPlaylistProvider)Kernel_OfflineRadioPlaylistProvider.Get();
                    provider.RadioStation = radioStation;
                    return provider;
                }
            }
        }

        /// <summary>
        /// Joins the artist names with ", ", so "A" and "B" give "A, B"; seeds of other types do
        /// not count.
        /// </summary>
        private static string ToArtistNameString(IEnumerable<Seed> seeds)
        {
            var names = seeds
                .Where(x => x.Type == SeedType.ArtistName)
                .Select(x => x.Data)
                .ToArray();

            // With no artist seeds, the default PlayMe title is used instead of an empty string.
            if (names.Length <= 0)
            {
                return Translation.PlayMeButton;
            }

            return string.Join(", ", names);
        }

        /// <summary>
        /// Creates a CreatedRadio station for this artist list on first use, or marks an existing
        /// one as just played.
        /// </summary>
        private async Task EnsureCreateRadioExists(string name, IList<string> artistNames)
        {
            // An empty artist list writes nothing, which covers the default-titled case with no
            // artists.
            if (artistNames.Count > 0)
            {
                var radioStation = await RadioDataContext.ReadCreateRadioStation(artistNames);

                // A null result means no station exists yet for this artist list, so a new one is
                // built and inserted.
                if (radioStation == null)
                {
                    var newRadioStation = new RadioStation
                    {
                        LastPlayed = System.ServerTime.UtcNow,
                        Name = name,
                        NextTrackIndexToUse = -1,
                        StationType = RadioStationKind.CreatedRadio,
                        Quality = AudioQualityManager.Quality,
                        TypeData = SerialisationUtility.SerialiseArtists(artistNames),
                    };

                    // Artwork comes from the first artist, in list order, whose image URL is not
                    // null; if none has one, the artwork stays unset.
                    foreach (var artistName in artistNames)
                    {
                        var artistImageUrl = await ArtistImageProvider.GetArtistImageUrl(artistName);
                        if (artistImageUrl != null)
                        {
                            newRadioStation.Artwork200x200 = artistImageUrl.OriginalString;
                            break;
                        }
                    }

                    await RadioDataContext.InsertRadioStation(newRadioStation);
                }
                else
                {
                    // An existing station keeps its name and artwork; only LastPlayed changes
                    // before it is saved.
                    radioStation.LastPlayed = System.ServerTime.UtcNow;
                    await RadioDataContext.UpdateRadioStation(radioStation);
                }
            }
        }

        /// <summary>
        /// Any status other than NotDownloaded goes down the offline path, so a partly downloaded
        /// station returns null rather than falling back to streaming.
        /// </summary>
        public IPlaylistProvider BuildPlaylistProvider(RadioStation radioStation)
        {
            if (radioStation == null)
            {
                throw new ArgumentNullException("radioStation");
            }

            if (radioStation.OfflineStatus != OfflineStationStatus.NotDownloaded)
            {
                return GetOfflineRadioPlaylistProvider(radioStation);
            }

            // Only GarvaTo and CreatedRadio stations can be streamed; any other kind throws.
            switch (radioStation.StationType)
            {
                case RadioStationKind.GarvaTo:
                    return GetGarvaToPlaylistProvider(radioStation);
                case RadioStationKind.CreatedRadio:
                    return GetCreateRadioPlaylistProvider(radioStation);
                default:
                    throw new NotSupportedException("Unknown type of RadioStation");
            }
        }

        /// <summary>
        /// Rebuilds the PlayMe mix from the artist names stored on the station, so title and seeds
        /// match the async artist path.
        /// </summary>
        private IPlaylistProvider GetCreateRadioPlaylistProvider(RadioStation radioStation)
        {
            var artistNames = radioStation.GetArtistNames();
            Logger.Debug(this, "GetCreateRadioPlaylistProvider: {0}", string.Join(", ", artistNames));

            // Each name becomes an ArtistName seed, so ToArtistNameString yields the same joined
            // title as the stored names.
            var seeds = artistNames.Select(Seed.FromArtistName).ToArray();
            var name = ToArtistNameString(seeds);
            var playMe = ConstructPlayMe(name, new SeedCollection(seeds));

            // The returned task is not awaited, so the provider is returned while the station
            // insert or update may still be running.
            EnsureCreateRadioExists(playMe.Name, artistNames);

            return playMe;
        }

        /// <summary>
        /// Only a station whose download is Complete gets an offline provider.
        /// </summary>
        private IOfflineRadioPlaylistProvider GetOfflineRadioPlaylistProvider(RadioStation radioStation)
        {
            if (radioStation.OfflineStatus == OfflineStationStatus.Complete)
            {
                Logger.Debug(this, "GetOfflineRadioPlaylistProvider: {0}, {1}", radioStation.StationType, radioStation.Name);
                var provider = (OfflineRadioPlaylistProvider)Kernel_OfflineRadioPlaylistProvider.Get();
                provider.RadioStation = radioStation;
                return provider;
            }

            // Reached for any status other than Complete, including partial downloads; callers
            // receive null.
            return null;
        }

        /// <summary>
        /// Throws ArgumentNullException for a non-GarvaTo station as well as for null.
        /// </summary>
        private IGarvaToPlaylistProvider GetGarvaToPlaylistProvider(RadioStation radioStation)
        {
            if (radioStation == null || radioStation.StationType != RadioStationKind.GarvaTo)
            {
                throw new ArgumentNullException("radioStation");
            }
            Logger.Debug(this, "GetGarvaToPlaylistProvider: {0}", radioStation.TypeData);
            var provider = (GarvaToPlaylistProvider)Kernel_GarvaToPlaylistProvider.Get();
            provider.Configure(radioStation);
            return provider;
        }

        /// <summary>
        /// Dependencies are fetched from the Kernel_ accessors on every call, and the audio quality
        /// is read once here, so later quality changes do not reach an already built provider.
        /// </summary>
        private static PlayMePlaylistProvider ConstructPlayMe(string name, SeedCollection seeds)
        {
            return new PlayMePlaylistProvider(
                Nokia.Music.Features.Platform.DispatcherExtensions.AsFeatureDispatcher(Kernel_Dispatcher.Get()),
                Kernel_CommonMusicDataContext.Get(),
                Kernel_MusicClient.Get(),
                (IUserId)Kernel_Account.Get(),
                Kernel_AudioQualityManager.Get().Quality,
                name,
                null,
                false,
                null,
                seeds);
        }
    }
}

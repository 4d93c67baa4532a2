using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.Models.MyMusic;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Thumbnail;
using Nokia.Entertainment.Music.Client.Models.Radio;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Types;
using Windows.Storage.Streams;

namespace Nokia.Entertainment.Music.Client
{
    /// <summary>
    /// The names the app reads from the music-service types and playlist items that those types
    /// give under other names (the app was written against an earlier version of them).
    /// </summary>
    internal static class ServiceTypeExtensions
    {
        extension(Seed seed)
        {
            /// <summary>
            /// What the seed names: its id, or its name for seeds given by name (artist names).
            /// </summary>
            public string Data => seed.Id ?? seed.Name;
        }

        extension(Artist artist)
        {
            /// <summary>
            /// The artist's full-size images: its largest thumbnail (the panorama pictures are listed apart).
            /// </summary>
            public List<Uri> FullImageUriList => artist.Thumb320Uri != null ? new List<Uri> { artist.Thumb320Uri } : new List<Uri>();
        }

        extension(IPlaylistItem item)
        {
            /// <summary>
            /// The length of the track (zero when the item does not know it).
            /// </summary>
            public TimeSpan Duration
            {
                get
                {
                    var radioItem = item as RadioPlaylistItem;
                    if (radioItem != null)
                    {
                        return radioItem.Duration;
                    }

                    var localItem = item as ObservableMyMusicLocalPlaylistItem;
                    return localItem != null ? localItem.Duration : TimeSpan.Zero;
                }
            }
        }

        /// <summary>
        /// The thumbnail cache key of the item's album art.
        /// </summary>
        public static ThumbnailCacheKey ToThumbnailKey(this IPlaylistItem item)
        {
            return new ThumbnailCacheKey
            {
                Mode = ThumbnailCacheMode.Album,
                Album = item.AlbumName,
                Artist = item.ArtistName,
                Genre = item.GenreName
            };
        }

        /// <summary>
        /// The thumbnail for the key, from the app's thumbnail cache (read from the files when not cached).
        /// </summary>
        public static Task<IRandomAccessStream> GetThumbnailFromCacheAsync(this IThumbnailCacheKey key)
        {
            return Kernel_ThumbnailProvider.Get().GetThumbnailFromCacheAsync(key);
        }

        /// <summary>
        /// The seeds the station plays from: the service mix of a catalogue station, the artists of
        /// a created station, the user for the personal mix.
        /// </summary>
        public static SeedCollection ToSeedCollection(this RadioStation radioStation)
        {
            switch (radioStation.StationType)
            {
                case RadioStationKind.Create:
                    return new SeedCollection(radioStation.GetArtistNames().Select(Seed.FromArtistName));
                case RadioStationKind.PlayMe:
                    return new SeedCollection(new[] { new Seed(SeedType.PlayMe, radioStation.TypeData) });
                default:
                    return new SeedCollection(new[] { Seed.FromMixId(radioStation.TypeData) });
            }
        }
    }
}

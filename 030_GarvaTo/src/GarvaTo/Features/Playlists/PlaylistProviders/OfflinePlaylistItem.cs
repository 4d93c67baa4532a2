/*
 * Wraps a downloaded track's data, together with its local playback URI and its artwork, so it can
 * play as a playlist entry. Name, artist, store id and quality come straight from the
 * OfflineTrackData, while album and genre return null. ToJToken and FromJToken form a pair over
 * three keys, so an entry can be saved and rebuilt. SafeUriCreate turns absent or empty URI text
 * into null.
 */
namespace GarvaTo.Features.Playlists.PlaylistProviders
{
    using System;
    using GarvaTo.Features.Extensions;
    using GarvaTo.Features.Offline.Types;
    using Nokia.Music.Private.Commands;
    using Newtonsoft.Json.Linq;
    using GarvaTo.Features.Playlists.Types;

    public class OfflinePlaylistItem : IPlaylistItem
    {
        private readonly Uri _artwork;
        private readonly OfflineTrackData _offlineTrack;
        private readonly Uri _source;

        /// <summary>
        /// No argument is checked here; a null source is accepted and simply makes IsValid false.
        /// </summary>
        public OfflinePlaylistItem(OfflineTrackData offlineTrack, Uri source, Uri artwork)
        {
            _offlineTrack = offlineTrack;
            _source = source;
            _artwork = artwork;
        }

        /// <summary>
        /// Album id, album name and genre return null here, not the empty strings that
        /// NullPlaylistItem returns.
        /// </summary>
        public string AlbumId
        {
            get
            {
                return null;
            }
        }

        public string AlbumName
        {
            get
            {
                return null;
            }
        }

        public string ArtistId
        {
            get
            {
                return _offlineTrack.ArtistId;
            }
        }

        public string ArtistName
        {
            get
            {
                return _offlineTrack.ArtistName;
            }
        }

        public Uri Artwork
        {
            get
            {
                return _artwork;
            }
        }

        public bool CanPurchase
        {
            get
            {
                return true;
            }
        }

        public bool CanSeek
        {
            get
            {
                return false;
            }
        }

        public string GenreName
        {
            get
            {
                return null;
            }
        }

        public string Name
        {
            get
            {
                return _offlineTrack.TrackName;
            }
        }

        public bool ParentalAdvisory
        {
            get
            {
                return false;
            }
        }

        public Uri Source
        {
            get
            {
                return _source;
            }
        }

        public string StoreId
        {
            get
            {
                return _offlineTrack.ServiceId;
            }
        }

        public Uri NextArtwork { get; set; }

        public bool IsStreaming
        {
            get
            {
                // Offline tracks play from the downloaded file.
                return false;
            }
        }

        /// <summary>
        /// Validity depends only on having a source URI; the track data itself is not checked.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return _source != null;
            }
        }

        public SoundQuality Quality
        {
            get
            {
                return _offlineTrack.Quality;
            }
        }

        /// <summary>
        /// Quality always comes from the stored track data, so requests to change it are ignored.
        /// </summary>
        public void ChangeQuality(SoundQuality quality)
        {
        }

        /// <summary>
        /// Writes the track data under OfflinePlaylistItemKey and the two URIs under "Art" and
        /// "Source"; FromJToken reads back the same three keys.
        /// </summary>
        public JToken ToJToken()
        {
            return new JObject()
            {
                { OfflinePlaylistItemKey, _offlineTrack.ToJToken() },
                { ArtKey, new JValue(Artwork) },
                { SourceKey, new JValue(Source) }
            };
        }

        public static string OfflinePlaylistItemKey
        {
            get { return "OfflinePlaylist"; }
        }

        private static string SourceKey
        {
            get { return "Source"; }
        }

        private static string ArtKey
        {
            get { return "Art"; }
        }

        /// <summary>
        /// Rebuilds an entry saved by ToJToken. A missing or empty Source or Art value becomes a
        /// null URI, and a missing Source leaves the rebuilt entry invalid.
        /// </summary>
        public static OfflinePlaylistItem FromJToken(JToken jtoken)
        {
            var offlineTrackToken = jtoken.Value<JToken>(OfflinePlaylistItemKey);
            OfflineTrackData offlineTrack = OfflineTrackData.FromJToken(offlineTrackToken);
            Uri source = SafeUriCreate(jtoken.Value<object>(SourceKey), UriKind.RelativeOrAbsolute);
            Uri art = SafeUriCreate(jtoken.Value<object>(ArtKey), UriKind.RelativeOrAbsolute);

            return new OfflinePlaylistItem(offlineTrack, source, art);
        }

        /// <summary>
        /// Turns the JSON value into text and returns null for null or empty text instead of
        /// building a Uri. Any other text goes to the Uri constructor, where RelativeOrAbsolute
        /// also accepts relative paths such as a bare file name.
        /// </summary>
        private static Uri SafeUriCreate(object jsonObj, UriKind uriKind)
        {
            string jsonStr = jsonObj.NullOrValue(o =>
            {
                return o.ToString();
            });

            if (string.IsNullOrEmpty(jsonStr))
            {
                return null;
            }

            return new Uri(jsonStr, uriKind);
        }
    }
}

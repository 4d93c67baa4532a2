using System;
using GarvaTo.Features.Library.Types;
using Newtonsoft.Json.Linq;
using Nokia.Music.Private.Commands;

namespace GarvaTo.Features.Playlists.Types
{
    /// <summary>
    /// A song of the user's library played from the copy stored on the device.
    /// </summary>
    public sealed class StoredMediaPlaylistItem : IPlaylistItem
    {
        public const string StoredMediaKey = "Song";
        private const string SourceKey = "Source";

        private readonly ISong _song;

        public StoredMediaPlaylistItem(ISong song, Uri source)
        {
            _song = song;
            Source = source;
        }

        public ISong Song
        {
            get { return _song; }
        }

        public string StoreId
        {
            get { return _song.Id; }
        }

        public string Name
        {
            get { return _song.Name; }
        }

        public string ArtistId
        {
            get { return _song.ArtistId; }
        }

        public string ArtistName
        {
            get { return _song.ArtistName; }
        }

        public string AlbumId
        {
            get { return _song.AlbumId; }
        }

        public string GenreName
        {
            get { return null; }
        }

        public string AlbumName
        {
            get { return _song.AlbumName; }
        }

        public bool ParentalAdvisory
        {
            get { return _song.ParentalAdvisory; }
        }

        public bool CanSeek
        {
            get { return true; }
        }

        public bool CanPurchase
        {
            get { return false; }
        }

        public Uri Artwork
        {
            get
            {
                if (_song.ArtworkUri != null)
                {
                    return _song.ArtworkUri;
                }

                Uri artwork;
                return Uri.TryCreate(_song.Thumb320Uri ?? _song.Thumb200Uri, UriKind.RelativeOrAbsolute, out artwork) ? artwork : null;
            }
        }

        public Uri NextArtwork { get; set; }

        public Uri Source { get; private set; }

        public bool IsStreaming
        {
            get { return false; }
        }

        /// <summary>
        /// Gets whether the song can be played: it needs its stored copy.
        /// </summary>
        public bool IsValid
        {
            get { return Source != null; }
        }

        public SoundQuality Quality
        {
            // Stored copies are downloaded at high quality.
            get { return SoundQuality.High; }
        }

        public void ChangeQuality(SoundQuality desiredQuality)
        {
            // The stored copy exists in one quality only, so there is nothing to switch to.
        }

        public JToken ToJToken()
        {
            var song = new JObject();
            _song.WriteTo(song);
            return new JObject
            {
                { StoredMediaKey, song },
                { SourceKey, Source == null ? null : Source.OriginalString },
            };
        }

        public static StoredMediaPlaylistItem FromJToken(JToken jtoken)
        {
            var song = Library.Types.Song.FromJToken(jtoken.Value<JObject>(StoredMediaKey));
            string source = jtoken.Value<string>(SourceKey);
            Uri sourceUri;
            return new StoredMediaPlaylistItem(song, Uri.TryCreate(source, UriKind.RelativeOrAbsolute, out sourceUri) ? sourceUri : null);
        }
    }
}

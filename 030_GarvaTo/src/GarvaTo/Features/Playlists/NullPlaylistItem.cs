/*
 * Stands in as one shared playlist entry with no track behind it. Text properties return empty
 * strings, while ids, artwork and source return null. Every flag is false, quality is fixed at
 * Normal and changing it does nothing. Callers can use Instance wherever an entry is required but
 * none exists.
 */
namespace GarvaTo.Features.Playlists
{
    using System;
    using Nokia.Music.Private.Commands;
    using Newtonsoft.Json.Linq;
    using GarvaTo.Features.Playlists.Types;

    public sealed class NullPlaylistItem : IPlaylistItem
    {
        /// <summary>
        /// The private constructor makes Instance the only object of this type, so a placeholder
        /// can be recognised by reference comparison.
        /// </summary>
        public static readonly IPlaylistItem Instance = new NullPlaylistItem();

        private NullPlaylistItem()
        {
        }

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
                return string.Empty;
            }
        }

        public string ArtistId
        {
            get
            {
                return null;
            }
        }

        public string ArtistName
        {
            get
            {
                return string.Empty;
            }
        }

        public Uri Artwork
        {
            get
            {
                return null;
            }
        }

        public bool CanPurchase
        {
            get
            {
                return false;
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
                return string.Empty;
            }
        }

        public string Name
        {
            get
            {
                return string.Empty;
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
                return null;
            }
        }

        public string StoreId
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The only settable member; it keeps whatever is assigned, and nothing in this class reads
        /// it.
        /// </summary>
        public Uri NextArtwork { get; set; }

        public bool IsStreaming
        {
            get
            {
                // The placeholder has no source to stream.
                return false;
            }
        }

        /// <summary>
        /// Reports valid even though Source is null, so an IsValid check alone does not filter the
        /// placeholder out.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return true;
            }
        }

        public SoundQuality Quality
        {
            get
            {
                return SoundQuality.Normal;
            }
        }

        public void ChangeQuality(SoundQuality quality)
        {
        }

        /// <summary>
        /// Serializes to null rather than to an object, so callers that store ToJToken output get
        /// null for this entry.
        /// </summary>
        public JToken ToJToken()
        {
            return null;
        }
    }
}

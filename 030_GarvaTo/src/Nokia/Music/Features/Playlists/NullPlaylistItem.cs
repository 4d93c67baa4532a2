/*
 * Supplies one shared playlist item for code that needs an item but has none. Text properties
 * return empty strings, ids and URIs return null, flags are false and quality is fixed at Medium.
 */
namespace Nokia.Music.Features.Playlists
{
    using Nokia.Music.Private.Commands;
    using System;

    public sealed class NullPlaylistItem : IPlaylistItem
    {
        public static readonly IPlaylistItem Instance = new NullPlaylistItem();

        /// <summary>
        /// The constructor is private, so Instance is the only object of this type.
        /// </summary>
        private NullPlaylistItem()
        {
        }

        /// <summary>
        /// Ids return null while names return empty strings, so names can be shown without null
        /// checks, but any id lookup finds nothing.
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

        /// <summary>
        /// Null artwork and source mean there is no image or stream to load.
        /// </summary>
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
        /// Reported as invalid because it carries no track, so checks on IsValid reject it.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Reports Medium even though there is nothing to play.
        /// </summary>
        public SoundQuality Quality
        {
            get
            {
                return SoundQuality.Medium;
            }
        }

        /// <summary>
        /// Does nothing, so Quality stays Medium whatever value is passed.
        /// </summary>
        public void ChangeQuality(SoundQuality quality)
        {
        }
    }
}

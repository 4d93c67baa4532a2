/*
 * Adapts an Artist to ISelectable for search results, exposing its name, id, first genre and
 * artwork paths as strings. Null parts of the artist map to null strings, and selection is fixed
 * at false.
 */
namespace Nokia.Entertainment.Music.Client.Models.Search
{
    using System;
    using System.ComponentModel;
    using System.Linq;

    using Nokia.Music.Types;

    internal sealed class SelectableArtist : ISelectable
    {
        private readonly Artist _artist;

        /// <summary>
        /// Rejects null so the property getters can dereference _artist without checks.
        /// </summary>
        public SelectableArtist(Artist artist)
        {
            if (artist == null)
            {
                throw new ArgumentNullException("artist");
            }

            this._artist = artist;
        }

        public string Artwork120x120
        {
            get
            {
                // Derived from the 100-pixel thumbnail by replacing every "100" in its full path
                // with "120", e.g. a path ending in 100x100.jpg becomes 120x120.jpg. Null when
                // there is no 100-pixel thumbnail.
                return this._artist.Thumb100Uri != null ? this._artist.Thumb100Uri.OriginalString.Replace("100", "120") : null;
            }
        }

        public string Artwork200x200
        {
            get
            {
                return this._artist.Thumb200Uri != null ? this._artist.Thumb200Uri.OriginalString : null;
            }
        }

        public string Genre
        {
            get
            {
                // Only the first genre is shown; a null or empty list gives null.
                Genre firstGenre = this._artist.Genres != null ? this._artist.Genres.FirstOrDefault() : null;
                return firstGenre != null ? firstGenre.Name : null;
            }
        }

        public string Id
        {
            get
            {
                return this._artist.Id;
            }
        }

        public string Name
        {
            get
            {
                return this._artist.Name;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsSelected
        {
            get
            {
                // Always reads false and ignores assignments, so these items never hold a
                // selection.
                return false;
            }
            set
            {
            }
        }
    }
}

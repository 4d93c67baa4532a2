using System;

namespace Nokia.Entertainment.Music.Client.Models.Favourites
{
    internal sealed class FavouriteArtistPlaceholder : IFavouriteItem
    {
        public string Id
        {
            get { return string.Empty; }
        }

        public string Name
        {
            get { return string.Empty; }
        }

        public bool IsAutoFavourite
        {
            get { return false; }
        }

        public Uri Thumbnail
        {
            // Creates a new Uri object on every read, so two reads never return the same instance.
            get { return new Uri(string.Empty, UriKind.Relative); }
        }

        /// <summary>
        /// Unlike FavouriteArtist, changing this raises no notification or event.
        /// </summary>
        public bool IsSelected { get; set; }

        public bool Visible
        {
            get { return false; }
        }

        public string UserId
        {
            get { return string.Empty; }
        }
    }
}

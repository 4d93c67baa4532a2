namespace Nokia.Entertainment.Music.Client.Models.Favourites.Database {
    using System.Diagnostics;

    using SQLite;

    /// <summary>
    /// FavouriteArtist class is database model class
    /// FavouriteArtist table stores artist id and path
    /// </summary>
    [DebuggerDisplay("{Artist}")]
    internal sealed class FavouriteDatabaseArtist : IFavouriteArtist {
        /// <summary>
        /// Primary Key and Auto Increment of index .
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Index { get; set; }

        /// <summary>
        /// Artist Id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Artist Name.
        /// </summary>
        public string Artist { get; set; }

        /// <summary>
        /// Track Path .
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Whether the artist is waiting to be added.
        /// </summary>
        public bool IsPendingAdd { get; set; }

        /// <summary>
        /// Whether the artist was made a favourite automatically.
        /// </summary>
        public bool IsAutoFavourite { get; set; }
    }
}

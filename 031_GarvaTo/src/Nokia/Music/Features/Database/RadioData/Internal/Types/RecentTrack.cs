using Cirrious.MvvmCross.Plugins.Sqlite;

namespace Nokia.Music.Features.Database.RadioData.Internal.Types
{
    /// <summary>
    /// A recent track.
    /// </summary>
    internal class RecentTrack
    {
        /// <summary>
        /// Gets or sets the primary key id.
        /// </summary>
        [PrimaryKey]
        [AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the id of the recent mix table this track is associated with.
        /// </summary>
        public int RecentMixId { get; set; }

        /// <summary>
        /// Gets or sets the name of the track.
        /// </summary>
        public string TrackName { get; set; }

        /// <summary>
        /// Gets or sets the name of the artist.
        /// </summary>
        public string ArtistName { get; set; }
    }
}

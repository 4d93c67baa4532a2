using SQLite;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Database
{
    /// <summary>
    /// The single row that records whether the library tables were fully populated.
    /// </summary>
    internal sealed class MyMusicDatabaseStatus
    {
        /// <summary>
        /// Always 1: insert-or-replace keeps one row.
        /// </summary>
        [PrimaryKey]
        public int Id { get; set; } = 1;

        public bool HasPopulated { get; set; }
    }
}

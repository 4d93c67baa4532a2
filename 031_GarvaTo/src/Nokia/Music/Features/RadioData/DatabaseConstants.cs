using Nokia.Music.Features.Utilities.Logging;
using Cirrious.MvvmCross.Plugins.Sqlite;
using Nokia.Music.Features.RadioData.DatabaseSchema;

namespace Nokia.Music.Features.RadioData
{
    /// <summary>
    /// This class contains constant values that we use in our database.
    /// </summary>
    class DatabaseConstants
    {
        /// <summary>
        /// Used twice by the RecentMix trigger, as both the LIMIT and the OFFSET, so rows beyond
        /// the newest 50 by Id are deleted.
        /// </summary>
        public const int MaxStationHistorySize = 50;

        /// <summary>
        /// The same name is used to open the connection and to delete the file when initialization
        /// fails.
        /// </summary>
        public const string MusicDatabaseFilename = "MusicDb.dat";
    }
}

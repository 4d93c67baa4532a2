using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;
using Nokia.Entertainment.Music.Client.Models.Radio.History;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Utilities;
using SQLite;
using Windows.Storage;

namespace Nokia.Entertainment.Music.Client.Models.Radio.Data
{
    /// <summary>
    /// One data context serves both the radio interface and the radio history interface, so
    /// stations, tracks, session data and history all share the same connection and database file.
    /// </summary>
    internal sealed class RadioDataContext : InitialisableLockBase, IRadioDataContext, IRadioHistoryDataContext
    {
        /// <summary>
        /// Created once by CreateDatabaseConnection and then shared by every query; it stays null
        /// until InitialiseCore or DropDatabase runs.
        /// </summary>
        private SQLiteAsyncConnection _asyncConnection;
        /// <summary>
        /// Used both to build the connection path and to find the file in DeleteDatabaseFile, so
        /// both steps always refer to the same file.
        /// </summary>
        private const string DatabaseFilename = "Nokia.Music.db";
        private PragmaController _pragmaController;

        public RadioDataContext(IDispatcher dispatch) : base(dispatch)
        {

        }

        protected override async Task<bool> InitialiseCore()
        {
            using (MethodTimerContext.Begin())
            {
                var success = false;

                try
                {
                    CreateDatabaseConnection();
                    
                    await CreateAllTables();
                }
                catch (SQLiteException ex)
                {
                    // Despite its name, the flag is set only when table creation threw, and it is
                    // what starts the delete-and-recreate path below.
                    success = true;

                    Logger.Error(this, ex.ToString());
                }

                if (success)
                {
                    // This database's connection is closed first, so the file is not held open when
                    // the next step deletes it; the other database, starting in parallel, keeps its own.
                    await _asyncConnection.CloseAsync();

                    // Removes the whole file, so every stored station, track, session and history
                    // item is lost; a failure to delete is only logged, and the table creation
                    // that follows still runs.
                    await DeleteDatabaseFile();

                    CreateDatabaseConnection();

                    await CreateAllTables();
                }

                // Runs on both paths, after the tables exist, whether or not a rebuild happened.
                await _pragmaController.ConfigurePragmasAsync();
            }

            return true;
        }

        /// <summary>
        /// Opens the connection itself, so it works even before initialisation. It drops
        /// RadioTrack, RadioStation and PlaySessionData in that order and leaves the
        /// RadioHistoryItem table alone; if one drop throws, the drops after it are skipped and the
        /// error is only logged.
        /// </summary>
        public async Task DropDatabase()
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    CreateDatabaseConnection();

                    await _asyncConnection.DropTableAsync<RadioTrack>();
                    await _asyncConnection.DropTableAsync<RadioStation>();
                    await _asyncConnection.DropTableAsync<PlaySessionData>();
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }
            }
        }

        /// <summary>
        /// Raised by DeleteRadioStation, and only after both the station row and its tracks have
        /// been deleted without an exception.
        /// </summary>
        public event Action<RadioStation> StationRemoved;

        /// <summary>
        /// Looks up a track by its position in a station; returns null both when no row matches and
        /// when the query fails, so callers can't tell the two apart.
        /// </summary>
        public async Task<RadioTrack> ReadRadioTrack(int stationId, int trackIndex)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    return await _asyncConnection.Table<RadioTrack>().Where(x => x.StationId == stationId && x.StationIndex == trackIndex).FirstOrDefaultAsync();
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }

                return null;
            }
        }

        public async Task<RadioStation> ReadRadioStation(int id)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    return await _asyncConnection.Table<RadioStation>().Where(s => s.Id == id).FirstOrDefaultAsync();
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }

                return null;
            }
        }

        /// <summary>
        /// All three fields must match exactly, including TypeData as a string, and the first match
        /// is returned; null when none match.
        /// </summary>
        public async Task<RadioStation> ReadRadioStation(RadioStationKind stationType, OfflineStationStatus offlineStatus, string typeData)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    return await _asyncConnection.Table<RadioStation>()
                                                 .Where(s => s.StationType == stationType)
                                                 .Where(s => s.OfflineStatus == offlineStatus)
                                                 .Where(s => s.TypeData == typeData)
                                                 .FirstOrDefaultAsync();
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }

                return null;
            }
        }

        /// <summary>
        /// Counts rows in SQL rather than loading the tracks. Returns 0 both for a station with no
        /// tracks and on failure.
        /// </summary>
        public async Task<int> ReadTrackCount(int id)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    var lookup = "select COUNT(*) from RadioTrack where StationId == ?";

                    return await _asyncConnection.ExecuteScalarAsync<int>(lookup, id);
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }

                return 0;
            }
        }

        /// <summary>
        /// Returns every station whose status is anything other than Streaming, oldest OfflinedDate
        /// first; null on failure, and an empty list when none exist.
        /// </summary>
        public async Task<IList<RadioStation>> ReadOfflineRadioStations()
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    return await _asyncConnection.Table<RadioStation>().Where(s => s.OfflineStatus != OfflineStationStatus.Streaming).OrderBy(s => s.OfflinedDate).ToListAsync();
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }

                return null;
            }
        }

        public async Task<RadioStation> ReadOfflineRadioStation(string apiId)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    // Offline and streaming copies of the same seed are kept apart by
                    // OfflineStatus. The streaming counterpart is ReadGarvaToStationByApiId.
                    return await _asyncConnection.Table<RadioStation>()
                                                 .Where(x => x.OfflineStatus != OfflineStationStatus.Streaming)
                                                 .Where(x => x.StationType == RadioStationKind.RecommendedArtist)
                                                 .Where(x => x.TypeData == apiId)
                                                 .FirstOrDefaultAsync();
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }

                return null;
            }
        }

        /// <summary>
        /// TypeData holds the artist list in its serialised form, so a match needs the same artists
        /// in the same form the station was stored with; a different order that serialises
        /// differently will not match.
        /// </summary>
        public async Task<RadioStation> ReadOfflineRadioStation(IList<string> artists)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    var storedArtistNames = SerialisationUtility.SerialiseArtists(artists);

                    var offlineRadioStation = await _asyncConnection.Table<RadioStation>()
                                                                    .Where(x => x.OfflineStatus != OfflineStationStatus.Streaming)
                                                                    .Where(x => x.StationType == RadioStationKind.CatalogueRadio)
                                                                    .Where(x => x.TypeData == storedArtistNames)
                                                                    .FirstOrDefaultAsync();
                    return offlineRadioStation;
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }

                return null;
            }
        }

        /// <summary>
        /// Passes 0 as the starting index, so every track of the station with a StationIndex of 0
        /// or more is removed.
        /// </summary>
        public async Task DeleteTracks(int stationId)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    await DeleteTracksCore(stationId, 0);
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }
            }
        }

        /// <summary>
        /// Keeps the tracks before startingIndex; for example, with indices 0 to 9 and
        /// startingIndex 5, indices 0 to 4 remain.
        /// </summary>
        public async Task DeleteTracks(int stationId, int startingIndex)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    await DeleteTracksCore(stationId, startingIndex);
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }
            }
        }

        /// <summary>
        /// The station row is deleted first and its tracks second; if the track delete throws, the
        /// station is already gone, its tracks remain and StationRemoved is not raised.
        /// </summary>
        public async Task DeleteRadioStation(RadioStation radioStation)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    await _asyncConnection.DeleteAsync(radioStation);

                    await DeleteTracksCore(radioStation.Id, 0);

                    if (StationRemoved != null)
                    {
                        StationRemoved(radioStation);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }
            }
        }

        /// <summary>
        /// Loads every track of every station and returns their TrackId values, with repeats kept
        /// when the same track sits in several stations.
        /// </summary>
        public async Task<IList<string>> ReadRadioTrackEntityIds()
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    var allTracks = await _asyncConnection.Table<RadioTrack>().ToListAsync();

                    var ids = allTracks.Select(x => (x.TrackId)).ToList();

                    return ids;
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }

                return null;
            }
        }

        /// <summary>
        /// Stamps each track with the current server time before inserting, which is the value
        /// PurgeTracks later compares against its time limit; the passed objects are changed in
        /// place.
        /// </summary>
        public async Task InsertRadioTracks(IList<RadioTrack> tracks)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    foreach (var track in tracks)
                    {
                        track.CreatedDate = ServerTime.UtcNow;
                    }

                    await _asyncConnection.InsertAllAsync(tracks);
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }
            }
        }

        public async Task InsertRadioStation(RadioStation radioStation)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    await _asyncConnection.InsertAsync(radioStation);
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }
            }
        }

        /// <summary>
        /// Finds a streaming catalogue station for this artist list, the counterpart of the offline
        /// lookup above, which uses the same serialised TypeData match.
        /// </summary>
        public async Task<RadioStation> ReadCreateRadioStation(IList<string> artists)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    var storedArtistNames = SerialisationUtility.SerialiseArtists(artists);

                    var createRadioStation = await _asyncConnection.Table<RadioStation>()
                                                                   .Where(x => x.OfflineStatus == OfflineStationStatus.Streaming)
                                                                   .Where(x => x.StationType == RadioStationKind.CatalogueRadio)
                                                                   .Where(x => x.TypeData == storedArtistNames)
                                                                   .FirstOrDefaultAsync();

                    return createRadioStation;
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }

                return null;
            }
        }

        /// <summary>
        /// Returns the streaming station of kind RecommendedArtist whose TypeData equals apiId; the
        /// offline copy of the same seed is found by ReadOfflineRadioStation(string).
        /// </summary>
        public async Task<RadioStation> ReadGarvaToStationByApiId(string apiId)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    var mixStation = await _asyncConnection.Table<RadioStation>()
                                                           .Where(x => x.OfflineStatus == OfflineStationStatus.Streaming)
                                                           .Where(x => x.StationType == RadioStationKind.RecommendedArtist)
                                                           .Where(x => x.TypeData == apiId)
                                                           .FirstOrDefaultAsync();
                    return mixStation;
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }

                return null;
            }
        }

        /// <summary>
        /// Both the track id and the station must match, so the same track in another station is
        /// not returned.
        /// </summary>
        public async Task<RadioTrack> ReadRadioTrackByTrackId(int stationId, string trackId)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    return await _asyncConnection.Table<RadioTrack>().Where(x => (x.TrackId == trackId) && (x.StationId == stationId)).FirstOrDefaultAsync();
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }

                return null;
            }
        }

        /// <summary>
        /// Sorts the station's tracks by StationIndex descending and takes the first; for indices
        /// 0, 3 and 7 it returns 7. A station with no tracks gives -1, while a failed query gives
        /// 0.
        /// </summary>
        public async Task<int> MaximumAvailableTrackIndex(int stationId)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    var maximumAvailableTrack = await _asyncConnection.Table<RadioTrack>()
                                                                      .Where(x => x.StationId == stationId)
                                                                      .OrderByDescending(x => x.StationIndex)
                                                                      .FirstOrDefaultAsync();
                    return maximumAvailableTrack == null ? -1 : maximumAvailableTrack.StationIndex;
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }

                return 0;
            }
        }

        /// <summary>
        /// Returns the smallest stored index at or above stationIndex, which finds the next track
        /// present after a gap. With indices 2, 5 and 9, asking for 3 gives 5 and asking for 10
        /// gives -1; a failed query gives 0.
        /// </summary>
        public async Task<int> MinimumAvailableTrackIndex(int stationId, int stationIndex)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    var minimumAvailableTrack = await _asyncConnection.Table<RadioTrack>()
                                                                      .Where(x => x.StationId == stationId)
                                                                      .Where(x => x.StationIndex >= stationIndex)
                                                                      .OrderBy(x => x.StationIndex)
                                                                      .FirstOrDefaultAsync();
                    return minimumAvailableTrack == null ? -1 : minimumAvailableTrack.StationIndex;
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }

                return 0;
            }
        }

        public async Task<bool> RadioTrackAtIndexExists(int stationId, int stationIndex)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    // True only when exactly one row has this station and index; no row or several
                    // rows both give false.
                    var count = await _asyncConnection.Table<RadioTrack>().Where(x => (x.StationId == stationId) && (x.StationIndex == stationIndex)).CountAsync();

                    return count == 1;
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }

                return false;
            }
        }

        /// <summary>
        /// Returns the row count from the update, so 0 means either that no row had the station's
        /// key or that the update threw.
        /// </summary>
        public async Task<int> UpdateRadioStation(RadioStation radioStation)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    return await _asyncConnection.UpdateAsync(radioStation);
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }

                return 0;
            }
        }

        /// <summary>
        /// Writes only the OfflineStatus column, leaving every other stored field as it was; the
        /// enum is written as its int value and the table name is taken from the object's runtime
        /// type name.
        /// </summary>
        public async Task UpdateRadioStationOfflineStatus(RadioStation radioStation)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    var query = String.Format("update \"{0}\" set \"OfflineStatus\" = ? where \"Id\" = ?", radioStation.GetType().Name);
                    await _asyncConnection.ExecuteAsync(query, (int)radioStation.OfflineStatus, radioStation.Id);
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }
            }
        }

        /// <summary>
        /// Skips stations that were never played, returns one row per distinct TypeData, sorts the
        /// result by LastPlayed newest first and returns at most maximum rows.
        /// </summary>
        public async Task<IList<RadioStation>> RecentRadioStations(int maximum)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    var radioStations = await _asyncConnection.QueryAsync<RadioStation>("SELECT *\r\n" +
                                                                                               "                          FROM\r\n" +
                                                                                               "                            (SELECT *\r\n" +
                                                                                               "                             FROM RadioStation\r\n" +
                                                                                               "                             ORDER BY LastPlayed ASC)\r\n" +
                                                                                               "                          WHERE LastPlayed NOT NULL\r\n" +
                                                                                               "                          GROUP BY TypeData\r\n" +
                                                                                               "                          ORDER BY LastPlayed DESC LIMIT ?", maximum);

                    return radioStations;
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }

                return null;
            }
        }

        /// <summary>
        /// Returns every streaming catalogue station, highest Id first; null on failure.
        /// </summary>
        public async Task<IList<RadioStation>> ReadCreateRadioStations()
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    var createRadioStations = await _asyncConnection.Table<RadioStation>()
                                                                    .Where(x => x.OfflineStatus == OfflineStationStatus.Streaming)
                                                                    .Where(x => x.StationType == RadioStationKind.CatalogueRadio)
                                                                    .OrderByDescending(x => x.Id)
                                                                    .ToListAsync();
                    return createRadioStations;
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }

                return null;
            }
        }

        /// <summary>
        /// Looks the file up by name in the local folder and deletes it permanently, skipping the
        /// recycle bin; a missing file or a failed delete is only logged.
        /// </summary>
        private async Task DeleteDatabaseFile()
        {
            try
            {
                var localFolder = ApplicationData.Current.LocalFolder;
                var databaseFile = await localFolder.GetFileAsync(DatabaseFilename);
                await databaseFile.DeleteAsync(StorageDeleteOption.PermanentDelete);
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex.Message);
            }
        }

        /// <summary>
        /// Creates all four tables in one call; these are the same tables the rebuild in
        /// InitialiseCore recreates.
        /// </summary>
        private async Task CreateAllTables()
        {
            await _asyncConnection.CreateTablesAsync<RadioTrack, RadioStation, PlaySessionData, RadioHistoryItem>();
        }

        private void CreateDatabaseConnection()
        {
            Logger.Debug(this, "Using database: {0}\\{1}", ApplicationData.Current.LocalFolder.Path, DatabaseFilename);

            if (_asyncConnection == null)
            {
                // Dates are stored as ticks. Changing this flag would change how existing DateTime
                // columns such as CreatedDate and LastPlayed are read back.
                // sqlite-net for WinRT put a relative name in the app's local folder; the served sqlite-net-pcl does not.
                _asyncConnection = new SQLiteAsyncConnection(System.IO.Path.Combine(ApplicationData.Current.LocalFolder.Path, DatabaseFilename), storeDateTimeAsTicks: true);

                _pragmaController = new PragmaController(_asyncConnection);
            }
        }

        /// <summary>
        /// Deletes in one SQL statement every track of the station whose StationIndex is at least
        /// startingIndex. It has no catch of its own, so each caller handles its exceptions.
        /// </summary>
        private async Task DeleteTracksCore(int stationId, int startingIndex)
        {
            var query = String.Format("delete from \"{0}\" where StationId = ? and StationIndex >= ?", typeof(RadioTrack).Name);

            await _asyncConnection.ExecuteAsync(query, stationId, startingIndex);
        }

        /// <summary>
        /// Loads all tracks of the station and applies the age test in memory. A track is removed
        /// once the current server time is strictly later than its CreatedDate plus ttlInHours; for
        /// example, with a limit of 24, a track created at 10:00 goes after 10:00 the next day. The
        /// deletes run at the same time and are awaited together, and a failure is only logged.
        /// </summary>
        public async Task PurgeTracks(int stationId, int ttlInHours)
        {
            try
            {
                var tracks = (await _asyncConnection.Table<RadioTrack>()
                                                   .Where(x => x.StationId == stationId)
                                                   .ToListAsync())
                            .Where(x => ServerTime.UtcNow > x.CreatedDate.AddHours(ttlInHours))
                            .ToList();

                // The array is sized to the filtered list, so with no stale tracks it is empty and
                // the wait below finishes at once.
                var deletionTasks = new Task[tracks.Count];

                var i = 0;
                foreach (var track in tracks)
                {
                    deletionTasks[i++] = _asyncConnection.DeleteAsync(track);
                }

                await Task.WhenAll(deletionTasks);                   
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex.Message);
            }
        }

        /// <summary>
        /// Needs an exact match on both the user and the seeds JSON string, so seeds serialised
        /// differently will not find the stored session.
        /// </summary>
        public async Task<PlaySessionData> ReadPlaySessionDataAsync(string userId,
                                                                    string jsonSeeds)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    var playSessionData =
                        await
                        _asyncConnection.Table<PlaySessionData>()
                                        .Where(x => x.UserId == userId)
                                        .Where(x => x.Seeds == jsonSeeds)
                                        .FirstOrDefaultAsync();

                    return playSessionData;
                }
                catch (Exception ex)
                {

                    Logger.Error(this, ex.Message);
                }

                return default(PlaySessionData);
            }
        }

        /// <summary>
        /// Finds a session by its id alone; null both when none exists and on failure.
        /// </summary>
        public async Task<PlaySessionData> ReadPlaySessionDataAsync(string sessionId)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    var playSessionData =
                       await
                       _asyncConnection.Table<PlaySessionData>()
                                       .Where(x => x.SessionId == sessionId)
                                       .FirstOrDefaultAsync();

                    return playSessionData;
                }
                catch (Exception ex)
                {

                    Logger.Error(this, ex.Message);
                }

                return default(PlaySessionData);
            }
        }

        public async Task InsertPlaySessionDataAsync(PlaySessionData playSessionData)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    await _asyncConnection.InsertAsync(playSessionData);
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }
            }
        }

        /// <summary>
        /// Removes every row with this SessionId in one statement; if there are none, nothing
        /// changes.
        /// </summary>
        public async Task DeletePlaySessionDataAsync(string sessionId)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    var query = String.Format("delete from \"{0}\" where SessionId = ?", typeof(PlaySessionData).Name);

                    await _asyncConnection.ExecuteAsync(query, sessionId);
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }
            }
        }

        /// <summary>
        /// Inserts the new item first and then trims the table to the newest maxItems rows by
        /// ROWID. OFFSET skips the newest maxItems rows and LIMIT -1 removes every row after them;
        /// for example, with maxItems 50 and 51 rows, only the oldest row is deleted. A maxItems of
        /// 0 deletes every row, the new one included.
        /// </summary>
        public async Task InsertRadioHistory(int maxItems, RadioHistoryItem historyItem)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    await _asyncConnection.InsertAsync(historyItem);

                    var query = String.Format("DELETE FROM \"{0}\" WHERE ROWID IN (SELECT ROWID FROM \"{0}\" ORDER BY ROWID DESC LIMIT -1 OFFSET ?)", typeof(RadioHistoryItem).Name);

                    await _asyncConnection.ExecuteAsync(query, maxItems);
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns every history item with no ORDER BY, so the order is whatever SQLite returns;
        /// null on failure.
        /// </summary>
        public async Task<IList<RadioHistoryItem>> ReadRadioHistory()
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    return await _asyncConnection.Table<RadioHistoryItem>().ToListAsync();
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex.Message);
                }

                return null;
            }
        }
    }
}

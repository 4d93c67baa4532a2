#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text;
using System.Threading.Tasks;
using Windows.Storage;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Favourites.Database;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;
using SQLite;

#endregion

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Database
{
    internal sealed class MyMusicDataContext : InitialisableLockBase, IFavouritesDataContext, ILocalMusicDataContext, IMyMusicDataContext
    {
        #region Fields

        /// <summary>
        /// File name only. CreateDatabaseConnection joins it to the local folder path and
        /// DeleteDatabaseFile looks it up in the same folder, so both depend on this one constant.
        /// </summary>
        internal const string DatabaseFilename = "Nokia.MyMusic.db";
        /// <summary>
        /// Sentinel returned by the int-valued methods when an exception is caught. Row counts from
        /// SQLite are not negative, so callers can tell a failure from a real result.
        /// </summary>
        private const int Error = -1;
        /// <summary>
        /// Column list for ReadMinimalSongAtAsync. sqlite-net fills MyMusicSongMinimal properties
        /// by matching column names, so only these seven are loaded and its other properties keep
        /// their default values.
        /// </summary>
        private const string MinimalSongProperties =
            "\"Id\", \"Name\", \"Artist\", \"Album\", \"Genre\", \"ReleaseYear\", \"IsIndexCard\"";
        /// <summary>
        /// Created once by CreateDatabaseConnection and shared by every query. It stays null until
        /// InitialiseCore or DropDatabaseAsync runs, so calls made before that end in their catch
        /// blocks.
        /// </summary>
        private SQLiteAsyncConnection _asyncConnection;
        /// <summary>
        /// Built together with the connection and used only by ConfigurePragmasAsync.
        /// </summary>
        private PragmaController _pragmaController;

        #endregion

        #region METHODS

        #region Artist thumbnails

        /// <summary>
        /// Returns the Path of the first favourite-artist row whose artist matches and whose
        /// thumbnail is not flagged missing. LIKE ignores ASCII case and treats % and _ in the
        /// argument as wildcards. A NULL ThumbnailMissing also fails the != 1 test. No match or an
        /// error gives null.
        /// </summary>
        public async Task<string> GetArtistThumbnailPathAsync(string artist)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    using (MethodTimerContext.Begin())
                    {
                        return await _asyncConnection.ExecuteScalarAsync<string>(
                            "select \"Path\" from FavouriteDatabaseArtist where \"ThumbnailMissing\" != 1 and \"Artist\" like ? limit 1",
                            artist);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Counts rows in whichever table TArtist maps to, or returns -1. The non-generic overload
        /// below does the same for FavouriteDatabaseArtist only.
        /// </summary>
        public async Task<int> ReadFavouriteArtistCountAsync<TArtist>() where TArtist : IFavouriteArtist, new()
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    using (MethodTimerContext.Begin())
                    {
                        return await _asyncConnection.Table<TArtist>().CountAsync();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return Error;
                }
            }
        }

        #endregion

        #region FavouriteArtist

        /// <summary>
        /// Inserts the artists with plain InsertAllAsync, unlike the OrIgnore variant used for
        /// songs, albums and groups. It returns the count that call reports, or -1 if it throws.
        /// </summary>
        public async Task<int> CreateFavouriteArtistsCachedAsync(
            IEnumerable<FavouriteDatabaseArtist> favouriteArtists)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    return await _asyncConnection.InsertAllAsync(favouriteArtists);
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return Error;
                }
            }
        }

        /// <summary>
        /// Loads the whole favourite-artist table. An empty table gives an empty list, but an error
        /// gives null, so callers must check for both.
        /// </summary>
        public async Task<List<FavouriteDatabaseArtist>> ReadFavouriteArtistsAsync()
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    using (MethodTimerContext.Begin())
                    {
                        return await _asyncConnection.Table<FavouriteDatabaseArtist>().ToListAsync();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Clears the favourite-artist table without dropping it and returns the number of rows
        /// removed.
        /// </summary>
        public async Task<int> DeleteFavouriteArtistsAsync()
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    return await _asyncConnection.ExecuteAsync("delete from \"FavouriteDatabaseArtist\"");
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return Error;
                }
            }
        }

        public async Task<int> ReadFavouriteArtistCountAsync()
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    using (MethodTimerContext.Begin())
                    {
                        return await _asyncConnection.Table<FavouriteDatabaseArtist>().CountAsync();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return Error;
                }
            }
        }

        /// <summary>
        /// Matches Path exactly, unlike the LIKE lookups, and returns the first matching row or
        /// null when there is none or the query fails.
        /// </summary>
        public async Task<FavouriteDatabaseArtist> ReadFavouriteArtistByPathAsync(string path)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    using (MethodTimerContext.Begin())
                    {
                        return await _asyncConnection.Table<FavouriteDatabaseArtist>()
                            .Where(x => x.Path == path)
                            .FirstOrDefaultAsync();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Same lookup keyed on Id. Here the id is a string, while song ids are long.
        /// </summary>
        public async Task<FavouriteDatabaseArtist> ReadFavouriteArtistByIdAsync(string id)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    using (MethodTimerContext.Begin())
                    {
                        return await _asyncConnection.Table<FavouriteDatabaseArtist>()
                            .Where(x => x.Id == id)
                            .FirstOrDefaultAsync();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return null;
                }
            }
        }

        #endregion

        #region Database creation

        /// <summary>
        /// Only passes the dispatcher to the base. The connection is not opened until
        /// InitialiseCore or DropDatabaseAsync runs.
        /// </summary>
        public MyMusicDataContext(IDispatcher dispatch) : base(dispatch)
        {
        }

        /// <summary>
        /// Reads the first row of the status table. Null means either that no status has been
        /// stored yet or that the read failed.
        /// </summary>
        public async Task<MyMusicDatabaseStatus> GetMyMusicPopulationStatus()
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    using (MethodTimerContext.Begin())
                    {
                        return await _asyncConnection.Table<MyMusicDatabaseStatus>().FirstOrDefaultAsync();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Insert-or-replace overwrites a row that has the same key. Success means exactly one row
        /// was affected.
        /// </summary>
        public async Task<bool> SetMyMusicPopulationStatus(MyMusicDatabaseStatus status)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    using (MethodTimerContext.Begin())
                    {
                        return await _asyncConnection.InsertOrReplaceAsync(status) == 1;
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return false;
                }
            }
        }

        protected override async Task<bool> InitialiseCore()
        {
            using (MethodTimerContext.Begin())
            {
                // Set only by the SQLiteException catch. Recovery runs outside the try, so its own
                // failures are not caught here.
                bool deleteAndRecreate = false;
                try
                {
                    CreateDatabaseConnection();

                    // CreateAllTables rethrows the background failure at this await, which is how
                    // a SQLiteException from table creation reaches the catch below.
                    await CreateAllTables();
                }
                catch (SQLiteException ex)
                {
                    deleteAndRecreate = true;
                    Logger.Error(this, ex.ToString());
                }

                if (deleteAndRecreate)
                {
                    // This database's connection is closed first so it lets go of the file before
                    // the delete below; the other database, starting in parallel, keeps its own.
                    await _asyncConnection.CloseAsync();
                    // DeleteDatabaseFile logs and ignores any failure, including a missing file,
                    // so recovery always goes on to rebuild the tables.
                    await DeleteDatabaseFile();
                    CreateDatabaseConnection();
                    await CreateAllTables();
                }

                Dispatch.ToBackground(
                    async () =>
                    {
                        await ConfigurePragmasAsync();
                    });
                return true;
            }
        }

        /// <summary>
        /// Opens the connection if needed, drops all ten tables in turn and returns the sum of the
        /// values DropTableAsync gives. A failure partway through leaves the earlier tables dropped
        /// and returns -1. The file itself stays, and CreateAllTables would create the tables
        /// again.
        /// </summary>
        public async Task<int> DropDatabaseAsync()
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    CreateDatabaseConnection();
                    int count = await _asyncConnection.DropTableAsync<MyMusicDatabaseStatus>();
                    count += await _asyncConnection.DropTableAsync<FavouriteDatabaseArtist>();
                    count += await _asyncConnection.DropTableAsync<MyMusicAlbumByName>();
                    count += await _asyncConnection.DropTableAsync<MyMusicAlbumByArtist>();
                    count += await _asyncConnection.DropTableAsync<MyMusicAlbumByGenre>();
                    count += await _asyncConnection.DropTableAsync<MyMusicAlbumByNameGroup>();
                    count += await _asyncConnection.DropTableAsync<MyMusicSong>();
                    count += await _asyncConnection.DropTableAsync<MyMusicSongGroup>();
                    count += await _asyncConnection.DropTableAsync<MyMusicAlbumByArtistGroup>();
                    count += await _asyncConnection.DropTableAsync<MyMusicAlbumByGenreGroup>();
                    return count;
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return Error;
                }
            }
        }
        
        /// <summary>
        ///     Deletes database file from disk, if database file exists
        /// </summary>
        private async Task DeleteDatabaseFile()
        {
            try
            {
                // GetFileAsync throws when the file is absent, and the catch below turns that, or
                // any delete failure, into a log entry.
                StorageFile file =
                    await ApplicationData.Current.LocalFolder.GetFileAsync(DatabaseFilename);
                await file.DeleteAsync(StorageDeleteOption.PermanentDelete);
            }
            catch (Exception e)
            {
                Logger.Error(this, e.Message);
            }
        }

        /// <summary>
        /// Runs CreateTablesAsync on the background dispatcher and passes its outcome back through
        /// a TaskCompletionSource, so the caller awaits real completion and receives the original
        /// exception. The type list sets which tables exist, and DropDatabaseAsync and
        /// DeleteAllLocalMusicDataAsync keep their own table lists.
        /// </summary>
        private async Task CreateAllTables()
        {
            var taskCompletionSource = new TaskCompletionSource<bool>();
            var tables = new[]
            {
                typeof (MyMusicDatabaseStatus),
                typeof (FavouriteDatabaseArtist),
                typeof (MyMusicAlbumByName),
                typeof (MyMusicAlbumByGenre),
                typeof (MyMusicAlbumByArtist),
                typeof (MyMusicAlbumByNameGroup),
                typeof (MyMusicSong),
                typeof (MyMusicSongGroup),
                typeof (MyMusicAlbumByArtistGroup),
                typeof (MyMusicAlbumByGenreGroup)
            };
            Dispatch.ToBackground(
                async () =>
                {
                    try
                    {
                        await _asyncConnection.CreateTablesAsync(tables);
                        taskCompletionSource.SetResult(true);
                    }
                    catch (Exception e)
                    {
                        taskCompletionSource.SetException(e);
                    }
                });
            // Awaiting a faulted task rethrows the exception given to SetException with its type
            // intact, so InitialiseCore's SQLiteException catch can match it.
            await taskCompletionSource.Task;
        }

        private void CreateDatabaseConnection()
        {
            Logger.Debug(this, "Using database: {0}\\{1}", ApplicationData.Current.LocalFolder.Path,
                DatabaseFilename);
            // The true passed to the constructor below is sqlite-net's storeDateTimeAsTicks flag,
            // so DateTime columns are stored as tick counts.
            if (_asyncConnection == null)
            {
                // sqlite-net for WinRT put a relative name in the app's local folder; the served sqlite-net-pcl does not.
                _asyncConnection = new SQLiteAsyncConnection(System.IO.Path.Combine(ApplicationData.Current.LocalFolder.Path, DatabaseFilename), true);
                _pragmaController = new PragmaController(_asyncConnection);
            }
        }

        #endregion

        #region Local songs (thumbnail)

        /// <summary>
        /// Flags every song row whose Path equals the argument as having no thumbnail, so
        /// GetThumbnailPath skips those rows afterwards. Returns the number of rows updated, or -1.
        /// </summary>
        public async Task<int> SetThumbnailUnavailable(string thumbnailPath)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    using (MethodTimerContext.Begin())
                    {
                        return
                            await
                                _asyncConnection.ExecuteAsync(
                                    @"UPDATE MyMusicSong SET ThumbnailMissing=? WHERE Path=?", 1,
                                    thumbnailPath);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return Error;
                }
            }
        }

        /// <summary>
        /// Picks one song path for an artist and album pair to use as the thumbnail source,
        /// skipping songs flagged by SetThumbnailUnavailable. Both arguments go through LIKE, as in
        /// ReadAlbumSongsAsync, so differences in ASCII case still match. Returns null when no song
        /// qualifies.
        /// </summary>
        public async Task<string> GetThumbnailPath(string artist, string album)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    using (MethodTimerContext.Begin())
                    {
                        return await
                            _asyncConnection.ExecuteScalarAsync<string>(
                                "select \"Path\" from MyMusicSong where \"ThumbnailMissing\" != 1 and \"Artist\" like ? and \"Album\" like ? limit 1",
                                artist, album);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Stamps the song with the current ServerTime tick count. ReadRecentAlbumsAsync treats 0
        /// as never played, so any non-zero stamp puts the song's album into the recent list.
        /// Returns the rows updated, which is 0 for an unknown id.
        /// </summary>
        public async Task<int> UpdateLastPlayedAsync(long id)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    return await
                        _asyncConnection.ExecuteAsync(
                            "UPDATE MyMusicSong SET LastPlayed=? WHERE Id=?",
                            ServerTime.UtcNow.Ticks, id);
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return Error;
                }
            }
        }

        /// <summary>
        /// Returns the Id column of every song that is not an index card, read through the
        /// one-property MyMusicSongId type so whole songs are not loaded. The set gives quick
        /// membership tests; the result is null on error.
        /// </summary>
        public async Task<HashSet<long>> ReadSongFileHashesAsync()
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    using (MethodTimerContext.Begin())
                    {
                        List<MyMusicSongId> songIds =
                            await
                                _asyncConnection.QueryAsync<MyMusicSongId>(
                                    "select \"Id\" from \"MyMusicSong\" where \"IsIndexCard\"=0");
                        return new HashSet<long>(songIds.Select(x => x.Id));
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Has only Id, so sqlite-net maps the single selected column and nothing else.
        /// </summary>
        private sealed class MyMusicSongId
        {
            #region Properties

            public long Id { get; set; }

            #endregion
        }

        /// <summary>
        /// Loads every column of every song that is not an index card. DRM songs are included here,
        /// unlike in the count and the reads by position.
        /// </summary>
        public async Task<List<MyMusicSong>> ReadFullSongsAsync()
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    using (MethodTimerContext.Begin())
                    {
                        return await _asyncConnection.Table<MyMusicSong>().Where(x => x.IsIndexCard == false).ToListAsync();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return null;
                }
            }
        }

        #endregion

        #region (Local)MyMusicSong

        /// <summary>
        /// Deletes songs by id and builds one statement per batch from Batch(500). For ids 7, 9 and
        /// 12 the statement is delete from "MyMusicSong" where "Id"=7 or "Id"=9 or "Id"=12. An
        /// empty list returns 0 before any timing or SQL. A failure in a later batch returns -1
        /// while the earlier batches stay deleted.
        /// </summary>
        public async Task<int> DeleteSongs(IList<long> ids)
        {
            if (ids.Count == 0)
            {
                return 0;
            }
            using (MethodTimerContext.Begin())
            {
                try
                {
                    int count = 0;
                    var sb = new StringBuilder();
                    foreach (IEnumerable<long> batch in ids.Batch(500))
                    {
                        List<long> imageIds = batch.ToList();
                        // The builder is reused across batches, so it is cleared before each new
                        // statement.
                        sb.Clear();
                        // The first id opens the where clause and the loop appends the rest with
                        // or, which requires each batch to hold at least one id.
                        sb.AppendFormat("delete from \"MyMusicSong\" where \"Id\"={0}", imageIds[0]);
                        for (int x = 1; x < imageIds.Count; x++)
                        {
                            sb.AppendFormat(" or \"Id\"={0}", imageIds[x]);
                        }
                        count += await _asyncConnection.ExecuteAsync(sb.ToString());
                    }
                    return count;
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return Error;
                }
            }
        }

        /// <summary>
        /// Adds songs through InsertOrIgnoreAllAsync and returns its count, or -1 on error.
        /// </summary>
        public async Task<int> CreateMyMusicSongsAsync(IEnumerable<MyMusicSong> songs)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    return await _asyncConnection.InsertOrIgnoreAllAsync(songs);
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return Error;
                }
            }
        }

        /// <summary>
        /// Counts non-DRM songs, index cards included. ReadMinimalSongAtAsync uses the same IsDrm
        /// filter, so valid indexes run from 0 to this count minus one.
        /// </summary>
        public async Task<int> ReadSongCountAsync()
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    using (MethodTimerContext.Begin())
                    {
                        return await _asyncConnection.Table<MyMusicSong>().Where(x => x.IsDrm == false).CountAsync();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return Error;
                }
            }
        }

        /// <summary>
        /// Fetches one non-DRM song by position. limit ?, 1 skips index rows and takes one, so
        /// index 40 returns the 41st row. Only the MinimalSongProperties columns are read. An index
        /// at or past the end yields no row and returns null. With no order by, position follows
        /// the order in which SQLite returns rows.
        /// </summary>
        public async Task<MyMusicSongMinimal> ReadMinimalSongAtAsync(int index)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    using (MethodTimerContext.Begin())
                    {
                        List<MyMusicSongMinimal> songs =
                            await
                                _asyncConnection.QueryAsync<MyMusicSongMinimal>(
                                    "select " + MinimalSongProperties +
                                    " from \"MyMusicSong\" where \"IsDrm\"=0 limit ?, 1", index);
                        MyMusicSongMinimal song = songs.FirstOrDefault();
                        if (song != null)
                        {
                            // ReadIndex keeps the position this row was read from.
                            song.ReadIndex = index;
                        }
                        return song;
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Matches Path exactly and returns the first song found, or null.
        /// </summary>
        public async Task<MyMusicSong> ReadSongByPathAsync(string path)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    using (MethodTimerContext.Begin())
                    {
                        return await _asyncConnection.Table<MyMusicSong>()
                            .Where(x => x.Path == path)
                            .FirstOrDefaultAsync();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return null;
                }
            }
        }

        public async Task<MyMusicSong> ReadSongByIdAsync(long id)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    using (MethodTimerContext.Begin())
                    {
                        return await _asyncConnection.Table<MyMusicSong>()
                            .Where(x => x.Id == id)
                            .FirstOrDefaultAsync();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Empties the song table and the album and group tables, eight tables in all, but keeps
        /// their schema, the status row and the favourite artists. Returns the total rows deleted,
        /// or -1 if any statement fails, with the earlier deletes already done.
        /// </summary>
        public async Task<int> DeleteAllLocalMusicDataAsync()
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    int count = await _asyncConnection.ExecuteAsync("delete from \"MyMusicSongGroup\"");
                    count += await _asyncConnection.ExecuteAsync("delete from \"MyMusicSong\"");
                    count += await _asyncConnection.ExecuteAsync("delete from \"MyMusicAlbumByArtist\"");
                    count += await _asyncConnection.ExecuteAsync("delete from \"MyMusicAlbumByName\"");
                    count += await _asyncConnection.ExecuteAsync("delete from \"MyMusicAlbumByGenre\"");
                    count += await _asyncConnection.ExecuteAsync("delete from \"MyMusicAlbumByArtistGroup\"");
                    count += await _asyncConnection.ExecuteAsync("delete from \"MyMusicAlbumByNameGroup\"");
                    count += await _asyncConnection.ExecuteAsync("delete from \"MyMusicAlbumByGenreGroup\"");
                    count += await _asyncConnection.ExecuteAsync("delete from \"MyMusicSong\" where \"IsIndexCard\"=1");
                    return count;
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return Error;
                }
            }
        }

        /// <summary>
        /// Loads the album's non-DRM songs into the album and, when asked, writes back a changed
        /// song count. A null album throws ArgumentNullException before the try. Any other failure
        /// is logged and swallowed, leaving the album as it was, so the caller gets no signal.
        /// </summary>
        public async Task ReadAlbumSongsAsync(MyMusicAlbumBase album, bool updateCachedSongCount)
        {
            if (album == null)
            {
                throw new ArgumentNullException("album");
            }
            try
            {
                using (MethodTimerContext.Begin())
                {
                    List<MyMusicSong> songs =
                        await
                            _asyncConnection.QueryAsync<MyMusicSong>(
                                "select * from \"MyMusicSong\" where \"IsDrm\"=0 and \"Artist\" like ? and \"Album\" like ?",
                                album.Artist, album.Album);
                    // SongCount before SetSongs. It is compared afterwards to decide whether the
                    // count stored in the table is stale.
                    ushort oldValue = album.SongCount;
                    album.SetSongs(songs);
                    if (updateCachedSongCount && oldValue != album.SongCount)
                    {
                        // The table name comes from the album's runtime type, which relies on each
                        // table carrying its class name. A MyMusicAlbumByGenre instance updates
                        // the MyMusicAlbumByGenre table. This write matches Album and Artist
                        // exactly with =, while the song query above used LIKE.
                        string statement =
                            string.Format(
                                "update \"{0}\" set \"SongCount\"=? where \"Album\"=? and \"Artist\"=?",
                                album.GetType().Name);
                        await _asyncConnection.ExecuteAsync(statement, album.SongCount, album.Album, album.Artist);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(this, e.Message);
            }
        }

        #endregion

        #region (Local)MyMusicAlbum

        /// <summary>
        /// TAlbum selects the table. Rows go in through InsertOrIgnoreAllAsync and its count comes
        /// back, or -1.
        /// </summary>
        public async Task<int> CreateAlbumsAsync<TAlbum>(IEnumerable<TAlbum> albums) where TAlbum : MyMusicAlbumBase, new()
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    return await _asyncConnection.InsertOrIgnoreAllAsync(albums);
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return Error;
                }
            }
        }

        /// <summary>
        /// Counts TAlbum's table. This bounds the indexes that ReadAlbumAtAsync can use.
        /// </summary>
        public async Task<int> ReadAlbumsCountAsync<TAlbum>() where TAlbum : MyMusicAlbumBase, new()
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    using (MethodTimerContext.Begin())
                    {
                        return await _asyncConnection.Table<TAlbum>().CountAsync();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return Error;
                }
            }
        }

        #endregion

        #region (Local)MyMusicGroup

        /// <summary>
        /// Same pattern as CreateAlbumsAsync, for the group table chosen by TGroup.
        /// </summary>
        public async Task<int> CreateGroupsAsync<TGroup>(IEnumerable<TGroup> albumGroups)
            where TGroup : MyMusicGroupBase, new()
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    return await _asyncConnection.InsertOrIgnoreAllAsync(albumGroups);
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return Error;
                }
            }
        }

        /// <summary>
        /// Counts TGroup's table. This bounds the indexes that ReadGroupAtAsync can use.
        /// </summary>
        public async Task<int> ReadGroupCountAsync<TGroup>() where TGroup : MyMusicGroupBase, new()
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    using (MethodTimerContext.Begin())
                    {
                        return await _asyncConnection.Table<TGroup>().CountAsync();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return Error;
                }
            }
        }

        /// <summary>
        /// Reads the row at a zero-based position in TGroup's table with ElementAtAsync and stamps
        /// ReadIndex with that position. A missing row, returned as null or thrown, ends as
        /// default(TGroup), which is null because the base-class constraint makes TGroup a
        /// reference type.
        /// </summary>
        public async Task<TGroup> ReadGroupAtAsync<TGroup>(int index) where TGroup : MyMusicGroupBase, new()
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    using (MethodTimerContext.Begin())
                    {
                        TGroup group = await _asyncConnection.Table<TGroup>().ElementAtAsync(index);
                        if (group != null)
                        {
                            group.ReadIndex = index;
                        }
                        return group;
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return default(TGroup);
                }
            }
        }

        #endregion
        
        #region (Local)MyMusicAlbum

        /// <summary>
        /// Returns up to maxAlbums recently played albums, or null on error. The inner query
        /// selects Genre next to max(LastPlayed), so SQLite takes Genre from the song that holds
        /// that maximum, and each album's genre comes from its most recently played song. A
        /// negative maxAlbums means no limit in SQLite.
        /// </summary>
        public async Task<List<MyMusicRecentAlbum>> ReadRecentAlbumsAsync(int maxAlbums)
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    using (MethodTimerContext.Begin())
                    {
                        // Only songs that have been played (LastPlayed not 0) take part. The inner
                        // query groups them into one row per Album and Artist pair, taking each
                        // group's latest LastPlayed. The outer query sorts the groups newest first
                        // and then applies the limit. For example, with maxAlbums 3 and five played
                        // albums, the three most recently played albums are kept, newest first.
                        return
                            await
                                _asyncConnection.QueryAsync<MyMusicRecentAlbum>(
                                    "select Album, Artist, Genre from (select Album, Artist, Genre, max(LastPlayed) as LastPlayed from MyMusicSong where LastPlayed != 0 group by Album, Artist) order by LastPlayed desc limit ?",
                                    maxAlbums);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Album version of ReadGroupAtAsync. It returns the row at a zero-based position in
        /// TAlbum's table, stamped with ReadIndex, or null when the row is absent or the read
        /// fails.
        /// </summary>
        public async Task<TAlbum> ReadAlbumAtAsync<TAlbum>(int index) where TAlbum : MyMusicAlbumBase, new()
        {
            using (MethodTimerContext.Begin())
            {
                try
                {
                    using (MethodTimerContext.Begin())
                    {
                        TAlbum song = await _asyncConnection.Table<TAlbum>().ElementAtAsync(index);
                        if (song != null)
                        {
                            song.ReadIndex = index;
                        }
                        return song;
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(this, e.Message);
                    return default(TAlbum);
                }
            }
        }

        #endregion

        #endregion
        
        private async Task ConfigurePragmasAsync()
        {
            await _pragmaController.ConfigurePragmasAsync();
        }
    }
}

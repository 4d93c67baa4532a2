/*
 * Keeps the local music database in step with the device music library. Every trigger (start-up, a
 * new song, a forced or soft refresh, a library change event) queues one background pass, and a
 * semaphore runs the passes one at a time. Each pass lists the library in batches, hashes every
 * file path, and checks the hashes against those already stored. Files that are new become songs,
 * and stored hashes that were not found are deleted. When anything changed, the local data is
 * wiped and rewritten, with the songs ordered and grouped, along with letter folders and album
 * groups by name, genre and artist. Progress and results are reported through the population lock.
 */
namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Library
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Nokia.Entertainment.Music.Client.Logging;
    using Nokia.Entertainment.Music.Client.Models.MyMusic.Comparison;
    using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;
    using Nokia.Entertainment.Music.Client.Models.MyMusic.Local;
    using Nokia.Music.Features;
    using Nokia.Music.Features.Platform;
    using Nokia.Music.Features.Utilities;
    using Windows.Foundation;
    using Windows.Storage;
    using Windows.Storage.Search;

    /// <summary>
    /// Populates the local music database from the files in the music library.
    /// </summary>
    internal sealed class MyMusicLibraryPopulation : InitialisableLockBase, IMyMusicLibraryPopulation
    {
        /// <summary>
        /// Number of files asked for per query page; a page shorter than this ends the scan loop.
        /// </summary>
        private const int BatchSize = 50;
        /// <summary>
        /// Split on ';' into the ten extensions passed to the file query.
        /// </summary>
        private const string SupportedFileTypes = ".m4a;.mp4;.asf;.wm;.wma;.aac;.adt;.adts;.mp3;.wav";

        private readonly IMyMusicDataContext _myMusicDataContext;
        private readonly IMyMusicPopulationLock _myMusicPopulationLock;
        /// <summary>
        /// Lets only one enumeration pass at a time touch the query and the database.
        /// </summary>
        private readonly SemaphoreSlim _initialiseFromFileSystemSemaphore = new SemaphoreSlim(1);

        /// <summary>
        /// Built lazily by ConfigureFileQuery and dropped on a forced refresh so a new query is
        /// built.
        /// </summary>
        private StorageFileQueryResult _fileQuery;
        /// <summary>
        /// Set by ForceRefresh and read and cleared by the next pass, which then wipes the local
        /// data before scanning.
        /// </summary>
        private bool _forceRePopulationFlagged;
        /// <summary>
        /// Number of passes admitted by FileSystemEnumerationAsync that have not yet finished,
        /// whether running or waiting on the semaphore.
        /// </summary>
        private int _pendingUpdateRequestCount;

        public MyMusicLibraryPopulation(Nokia.Music.Features.Platform.IDispatcher dispatch, IMyMusicDataContext myMusicDataContext, IMyMusicPopulationLock myMusicPopulationLock) : base(dispatch)
        {
            if (myMusicDataContext == null)
            {
                throw new ArgumentNullException("myMusicDataContext");
            }

            _myMusicDataContext = myMusicDataContext;

            if (myMusicPopulationLock == null)
            {
                throw new ArgumentNullException("myMusicPopulationLock");
            }

            _myMusicPopulationLock = myMusicPopulationLock;
        }

        /// <summary>
        /// The file argument is not used; any new song triggers a full library scan.
        /// </summary>
        public Task NotifyNewSong(StorageFile file)
        {
            DispatchFileSystemEnumeration();
            return TaskUtility.NoOperation();
        }

        public void ForceRefresh()
        {
            // Set before dispatching so the admission check in FileSystemEnumerationAsync lets
            // this pass through even when two passes are already pending.
            _forceRePopulationFlagged = true;
            DispatchFileSystemEnumeration();
        }

        public void ForceSoftRefresh()
        {
            DispatchFileSystemEnumeration();
        }

        /// <summary>
        /// Reports success at once; the scan itself runs later on a background thread.
        /// </summary>
        protected override Task<bool> InitialiseCore()
        {
            DispatchFileSystemEnumeration();
            return TaskUtility.NoOperation(true);
        }

        private void ConfigureFileQuery()
        {
            if (_fileQuery == null)
            {
                var folder = KnownFolders.MusicLibrary;
                // Searches every subfolder of the music library without the system indexer, and
                // matches only the listed extensions.
                var options = new QueryOptions(CommonFileQuery.DefaultQuery, SupportedFileTypes.Split(';')) { IndexerOption = IndexerOption.DoNotUseIndexer, FolderDepth = FolderDepth.Deep };
                _fileQuery = folder.CreateFileQueryWithOptions(options);
                // From now on, any change to the library contents queues another enumeration pass.
                _fileQuery.ContentsChanged += OnContentsChanged;
            }
        }

        private void OnContentsChanged(IStorageQueryResultBase sender, object args)
        {
            DispatchFileSystemEnumeration();
        }

        /// <summary>
        /// Turns one batch of files into songs for the files whose path hash is not yet stored.
        /// Every batch awaits the same hash task, so the database is read once and the result is
        /// shared. When that task yields null, the batch adds no songs but still reports its file
        /// count.
        /// </summary>
        private async Task<List<MyMusicSong>> GetMyMusicSongsCore(Task<HashSet<long>> existingFileHashesTask, IReadOnlyList<StorageFile> files)
        {
            var existingFileHashes = await existingFileHashesTask;

            var myMusicSongs = new List<MyMusicSong>(BatchSize);

            // Tally number of items
            int numItems = files.Count;

            for (int i = 0; i < files.Count; i++)
            {
                var file = files[i];

                long id = file.Path.ToFastFilePathHash();

                if (existingFileHashes != null && !existingFileHashes.Contains(id))
                {
                    var myMusicSong = new LocalMyMusicSong(file, MyMusicMediaSource.LocalLibrary).ToMyMusicSong();
                    myMusicSongs.Add(myMusicSong);
                }
            }

            // Progress counts every file in the batch, including those skipped as already stored.
            _myMusicPopulationLock.NotifyProcessed((uint)numItems);
            if (myMusicSongs.Count > 0)
            {
                _myMusicPopulationLock.NotifyChangesMade();
            }

            return myMusicSongs;
        }

        /// <summary>
        /// Lists the whole library in pages and starts GetMyMusicSongsCore for each page without
        /// awaiting it, so conversion overlaps with fetching further pages. It also records every
        /// path hash found, deletes the stored songs that were not seen, and then merges the new
        /// songs from all batches.
        /// </summary>
        private async Task<IList<MyMusicSong>> GetMyMusicSongsInParallelAsync(Task<HashSet<long>> existingFileHashesTask)
        {
            var actualFileHashes = new HashSet<long>();
            var taskList = new List<Task<List<MyMusicSong>>>();
            bool scanCompleted = false;
            try
            {
                // A one-file read is made before the total count is requested.
                await _fileQuery.GetFilesAsync(0, 1);

                uint total = await _fileQuery.GetItemCountAsync();

                _myMusicPopulationLock.NotifyTotal(total);

                uint totalProcessed = 0;
                int retrievedCount;
                // Paging goes by offset. For example, 120 files come back as 50, 50 and 20, and
                // the short page ends the loop. With exactly 100 files, a third call returns 0 and
                // ends it.
                do
                {
                    var files = await _fileQuery.GetFilesAsync(totalProcessed, BatchSize);

                    retrievedCount = files.Count;
                    if (retrievedCount > 0)
                    {
                        for (int i = 0; i < files.Count; i++)
                        {
                            actualFileHashes.Add(files[i].Path.ToFastFilePathHash());
                        }

                        totalProcessed += (uint)retrievedCount;

                        var task = GetMyMusicSongsCore(existingFileHashesTask, files);

                        taskList.Add(task);
                    }
                }
                while (retrievedCount >= BatchSize);

                // Reached only when every page was fetched without an exception.
                scanCompleted = true;
            }
            catch (Exception e)
            {
                // A failed scan is logged and not rethrown; the delete step below is skipped since
                // only part of the library was seen.
                Logger.Error(this, "0x{0:x}: {1}: '{2}'", e.HResult, e.GetType().Name, e.Message);
            }

            // Delete songs that are no longer on the device from the database
            var existingFileHashes = await existingFileHashesTask;
            // For example, with stored hashes {A, B, C} and a scan that finds {A, C, D}, B is
            // deleted here and D becomes a new song in its batch.
            if (existingFileHashes != null && scanCompleted)
            {
                var songIdsToDelete = existingFileHashes.Where(x => !actualFileHashes.Contains(x)).ToList();
                if (songIdsToDelete.Count > 0)
                {
                    var deleted = await _myMusicDataContext.DeleteSongs(songIdsToDelete);
                    _myMusicPopulationLock.NotifyFilesDeleted((uint)deleted);
                }
            }

            // Batches started before a failed scan are still awaited, so their songs are returned.
            var result = await Task.WhenAll(taskList.ToArray());
            List<MyMusicSong> songs = new List<MyMusicSong>();
            foreach (var batchSongs in result)
            {
                songs.AddRange(batchSongs);
            }

            return songs;
        }

        private void DispatchFileSystemEnumeration()
        {
            // Runs the pass on a background thread; the caller does not wait for it to finish.
            Dispatch.ToBackground(async () => { await FileSystemEnumerationAsync(); });
        }

        private async Task FileSystemEnumerationAsync()
        {
            // Admits a request only while at most one other is pending, meaning one running and
            // one waiting on the semaphore. Any further request returns without doing anything,
            // because the waiting pass will see the same library changes. A forced refresh is
            // always admitted.
            if (_forceRePopulationFlagged || _pendingUpdateRequestCount <= 1)
            {
                Interlocked.Increment(ref _pendingUpdateRequestCount);
                try
                {
                    await FileSystemEnumerationAsyncCore();
                }
                finally
                {
                    Interlocked.Decrement(ref _pendingUpdateRequestCount);
                }
            }
        }

        private async Task FileSystemEnumerationAsyncCore()
        {
            // Passes queue here. After the await, the rest may continue on a thread-pool thread.
            await _initialiseFromFileSystemSemaphore.WaitAsync().ConfigureAwait(false);

            try
            {
                // Copied and cleared inside the semaphore, so only one pass acts on a given force
                // request.
                bool forceRePopulation = _forceRePopulationFlagged;

                _forceRePopulationFlagged = false;

                _myMusicPopulationLock.Begin();

                // A forced pass skips the status read, so hasPopulated is false and a full rebuild
                // follows.
                MyMusicDatabaseStatus populationStatus = forceRePopulation ? null : await _myMusicDataContext.GetMyMusicPopulationStatus();
                bool hasNoMediaFlag = populationStatus == null;
                bool hasPopulated = !(hasNoMediaFlag) && populationStatus.HasPopulated;

                _myMusicPopulationLock.NotifyEnumerationStart(hasPopulated);

                if (forceRePopulation)
                {
                    #region ---- Clean Slate ----
                    if (_fileQuery != null)
                    {
                        // Unsubscribes the old query before dropping it, so its change events stop
                        // queuing passes; ConfigureFileQuery then builds a fresh one.
                        _fileQuery.ContentsChanged -= OnContentsChanged;
                    }
                    _fileQuery = null;

                    await _myMusicDataContext.DeleteAllLocalMusicDataAsync();
                    #endregion
                }

                ConfigureFileQuery();

                // Query the data context for existing file hashes
                var existingFileHashesTask = _myMusicDataContext.ReadSongFileHashesAsync();

                // Parallel query by using batches
                var songs = await this.GetMyMusicSongsInParallelAsync(existingFileHashesTask).ConfigureAwait(false);

                // Rebuilds only if the database was never fully populated, if files were deleted,
                // or if new songs were found. Otherwise only the no-media flag is refreshed from
                // the stored song count.
                if (hasPopulated == false || _myMusicPopulationLock.TotalDeletedFiles > 0 || songs.Count > 0)
                {
                    _myMusicPopulationLock.NotifyGrouping();

                    #region ---- Set unpopulated ----
                    // Started population
                    await _myMusicDataContext.SetMyMusicPopulationStatus(new MyMusicDatabaseStatus() { HasPopulated = false });
                    #endregion

                    #region ---- Read the full song list ----
                    // Must be read before the wipe below, because these stored songs are rewritten
                    // together with the new ones.
                    var dbSongList = await _myMusicDataContext.ReadFullSongsAsync();
                    #endregion

                    #region ---- Flag when no songs exist in the database ----
                    this._myMusicPopulationLock.NotifyHasNoMedia((dbSongList.Count + songs.Count) == 0);
                    #endregion

                    #region ---- Clean Slate ----
                    await _myMusicDataContext.DeleteAllLocalMusicDataAsync();
                    #endregion

                    // Skip these if we have no local media
                    if (_myMusicPopulationLock.HasNoMedia == false)
                    {
                        #region ---- Aggregate all songs ----
                        // The song comparer drops duplicates. Stored songs are added first, so a
                        // new song that compares equal to a stored one is not added.
                        var allSongs = new SortedSet<MyMusicSong>(new MyMusicComparerBySong());
                        foreach (var song in dbSongList)
                        {
                            allSongs.Add(song);
                        }

                        foreach (var song in songs)
                        {
                            allSongs.Add(song);
                        }

                        // Folder entries are added after the song groups are built from the songs,
                        // and are then saved in the same song table.
                        var createdSongsAndFolders = await RePopulateSongGroupData(allSongs);

                        foreach (var folder in createdSongsAndFolders)
                        {
                            allSongs.Add(folder);
                        }
                        #endregion

                        #region ---- Save all local songs (now ordered and grouped) ----
                        await _myMusicDataContext.CreateMyMusicSongsAsync(allSongs).ConfigureAwait(false);
                        #endregion

                        #region ---- Create groups and albums ----
                        // Only the by-name view is seeded with the letter groups.
                        await RePopulateAlbumDataFromAllSongs<MyMusicAlbumByName, MyMusicAlbumByNameGroup, MyMusicComparerByAlbum>(allSongs, alphabetise: true);

                        // Save Genre Groups & Albums
                        await RePopulateAlbumDataFromAllSongs<MyMusicAlbumByGenre, MyMusicAlbumByGenreGroup, MyMusicComparerByGenre>(allSongs, alphabetise: false);

                        // Save Artist Groups & Albums
                        await RePopulateAlbumDataFromAllSongs<MyMusicAlbumByArtist, MyMusicAlbumByArtistGroup, MyMusicComparerByArtist>(allSongs, alphabetise: false);
                        #endregion
                    }

                    #region ---- Set populated ----
                    await _myMusicDataContext.SetMyMusicPopulationStatus(new MyMusicDatabaseStatus() { HasPopulated = true });
                    #endregion
                }
                else
                {
                    this._myMusicPopulationLock.NotifyHasNoMedia(0 == await _myMusicDataContext.ReadSongCountAsync());
                }
            }
            finally
            {
                // Runs even when the pass throws, so the lock is always ended and the next queued
                // pass can start.
                _myMusicPopulationLock.End();
                _initialiseFromFileSystemSemaphore.Release();
            }
        }

        /// <summary>
        /// Builds one album per distinct comparer value and one group per comparer key from the
        /// songs, then saves both. Each group also gets a generic index-card album keyed by the
        /// group itself.
        /// </summary>
        private async Task RePopulateAlbumDataFromAllSongs<TAlbum, TGroup, TComparer>(IEnumerable<MyMusicSong> songs, bool alphabetise)
            where TAlbum : MyMusicAlbumBase, new()
            where TGroup : MyMusicGroupBase, new()
            where TComparer : IMyMusicComparer, new()
        {
            var comparer = new TComparer();

            var albums = new SortedDictionary<IMyMusicComparable, TAlbum>(comparer);
            var albumGroups = new SortedSet<TGroup>(comparer);

            if (alphabetise)
            {
                AddAlphabetisation(albumGroups);
            }

            #region ---- Group by critieria and create metadata ----
            foreach (var song in songs)
            {
                // Folder entries created by RePopulateSongGroupData are skipped here so they are
                // not counted as albums.
                if (song.IsIndexCard)
                {
                    continue;
                }

                TAlbum album;
                // The song is the lookup key, so songs that the comparer treats as equal share one
                // album and raise its SongCount.
                if (albums.TryGetValue(song, out album) == false)
                {
                    album = new TAlbum()
                    {
                        Album = song.Album,
                        Artist = song.Artist,
                        Genre = song.Genre,
                        ReleaseYear = song.ReleaseYear,
                        SongCount = 1
                    };

                    albums.Add(album, album);
                }
                else
                {
                    album.SongCount += 1;
                }

                // Aggregate Artist / GenreName
                var albumGroup = new TGroup()
                {
                    Key = comparer.GetKey(song),

                    // It shouldn't matter whether the song is damaged (it is still users content)
                    IsActive = true
                };

                // SortedSet.Add keeps an equal element that is already present. Removing first
                // replaces a seeded letter group with this active one.
                if (alphabetise && albumGroups.Contains(albumGroup))
                {
                    // force resort
                    albumGroups.Remove(albumGroup);
                }

                albumGroups.Add(albumGroup);

                // Add generic group for folder
                TAlbum genericAlbum;
                // Albums and groups share the same dictionary and comparer, so the group itself
                // serves as the key for its generic album.
                if (albums.TryGetValue(albumGroup, out genericAlbum) == false)
                {
                    genericAlbum = new TAlbum()
                    {
                        Album = albumGroup.Album,
                        Genre = albumGroup.Genre,
                        Artist = albumGroup.Artist,
                        IsIndexCard = true
                    };

                    albums.Add(albumGroup, genericAlbum);
                }
            }
            #endregion

            if (albumGroups.Count > 0)
            {
                await _myMusicDataContext.CreateGroupsAsync<TGroup>(albumGroups).ConfigureAwait(false);
            }

            if (albums.Count > 0)
            {
                await _myMusicDataContext.CreateAlbumsAsync<TAlbum>(albums.Values).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Seeds '#' and 'a' to 'z', 27 groups, so letters with no matching songs are still
        /// present, without IsActive set.
        /// </summary>
        private static void AddAlphabetisation<TGroup>(SortedSet<TGroup> albumGroups) where TGroup : MyMusicGroupBase, new()
        {
            albumGroups.Add(new TGroup() { Key = '#'.ToString() });
            for (char c = 'a'; c <= 'z'; c++)
            {
                var key = c.ToString();
                albumGroups.Add(new TGroup() { Key = key });
            }
        }

        /// <summary>
        /// Same seeding for song groups; RePopulateSongGroupData calls this overload.
        /// </summary>
        private static void AddAlphabetisation(SortedSet<MyMusicSongGroup> songGroups)
        {
            songGroups.Add(new MyMusicSongGroup() { Key = '#'.ToString() });
            for (char c = 'a'; c <= 'z'; c++)
            {
                var key = c.ToString();
                songGroups.Add(new MyMusicSongGroup() { Key = key });
            }
        }

        /// <summary>
        /// Returns all songs under folders
        /// </summary>
        /// <returns></returns>
        private async Task<List<MyMusicSong>> RePopulateSongGroupData(SortedSet<MyMusicSong> allSongs)
        {
            #region ---- Alphabetise the song groups ----
            // Groups are compared by Key only, so an active group for a letter can replace the
            // seeded one.
            var songGroups = new SortedSet<MyMusicSongGroup>(new MyMusicComparerByKey());
            AddAlphabetisation(songGroups);
            #endregion

            #region ---- Create folders ----
            var createdFolders = new List<MyMusicSong>();
            // Each song marks its letter group as active and, the first time a key is seen,
            // creates one folder entry named after that key.
            foreach (var song in allSongs)
            {
                // Create a song group header for the song
                string groupKey = MyMusicComparerBase.GetKeyFromName(song.Name);
                var group = new MyMusicSongGroup() { Key = groupKey, IsActive = true };

                // Remove then add, because SortedSet.Add would keep the seeded, inactive group.
                if (songGroups.Contains(group))
                {
                    songGroups.Remove(group);
                }
                songGroups.Add(group);

                // Linear search over the folders made so far, giving one folder per distinct key.
                if (createdFolders.All(x => x.Name != groupKey))
                {
                    // need a "folder" to navigate to
                    var folder = new MyMusicSong()
                    {
                        // Need a dodgy fake file hash if column is un-marked primary key
                        Id = groupKey.ToFastFilePathHash(),
                        Name = groupKey,
                        IsIndexCard = true,
                        ThumbnailMissing = true
                    };

                    createdFolders.Add(folder);
                }
            }

            if (songGroups.Count > 0)
            {
                await _myMusicDataContext.CreateGroupsAsync<MyMusicSongGroup>(songGroups).ConfigureAwait(false);
            }
            #endregion

            // The caller adds these folders to the song set, so they are saved alongside the
            // songs.
            return createdFolders;
        }
    }
}

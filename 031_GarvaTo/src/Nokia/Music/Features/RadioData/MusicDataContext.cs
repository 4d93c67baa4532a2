namespace Nokia.Music.Features.RadioData
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    using Cirrious.MvvmCross.Plugins.Sqlite;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    using Nokia.Music.Features.Account;
    using Nokia.Music.Features.Database.RadioData.Internal.Types;
    using Nokia.Music.Features.Extensions;
    using Nokia.Music.Features.Offline.Types;
    using Nokia.Music.Features.Playlists;
    using Nokia.Music.Features.Playlists.Types;
    using Nokia.Music.Features.Utilities.Logging;
    using Nokia.Music.Types;

    using DownloadManager = Nokia.Music.Features.Database.RadioData.Internal.Types.DownloadManager;
    using OfflineMixData = Nokia.Music.Features.Database.RadioData.Internal.Types.OfflineMixData;
    using OfflineTrackData = Nokia.Music.Features.Database.RadioData.Internal.Types.OfflineTrackData;
    using PlaySession = Nokia.Music.Features.Database.RadioData.Internal.Types.PlaySession;
    using RecentMix = Nokia.Music.Features.Database.RadioData.Internal.Types.RecentMix;

    /// <summary>
    /// Class that represents the radio database.
    /// </summary>
    public sealed class MusicDataContext : IMusicDataContext
    {
        /// <summary>
        /// The lock is static, so every instance of this context serializes on the same monitor.
        /// Separate contexts never run SQL on the shared connection at the same time.
        /// </summary>
        private static readonly object SqlConnectionLock = new object();

        private readonly MusicDatabaseInitializer _musicDatabaseInitializer;

        private ISQLiteConnection _sqlConnection;

        /// <summary>
        /// Initializes a new instance of the <see cref="MusicDataContext"/> class.
        /// </summary>
        /// <param name="musicDatabaseInitializer">The instance of the object that can be used to initialise
        /// the SQL connection lazily.</param>
        /// <exception cref="ArgumentNullException"><c>null</c> is passed as the value for <paramref name="musicDatabaseInitializer"/>.</exception>
        public MusicDataContext(MusicDatabaseInitializer musicDatabaseInitializer)
        {
            if (musicDatabaseInitializer == null)
            {
                throw new ArgumentNullException("musicDatabaseInitializer");
            }

            _musicDatabaseInitializer = musicDatabaseInitializer;
        }

        /// <summary>
        /// <para>Gets the SQL connection from the underlying database engine.</para>
        /// <para>Note, this property will block if the async database operation has not completed.</para>
        /// </summary>
        internal ISQLiteConnection SqlConnection
        {
            get
            {
                // The connection is opened lazily on first access and then cached. Getting it
                // blocks the calling thread on the initializer's async result until the database
                // is ready. Every later access reuses the same instance, so all operations share
                // one connection.
                this._sqlConnection = this._sqlConnection ?? this._musicDatabaseInitializer.ObtainConnectionAsync().Result;

                return this._sqlConnection;
            }

            set
            {
                this._sqlConnection = value;
            }
        }

        /// <summary>
        /// Closes the database connection.
        /// </summary>
        public void CloseDatabase()
        {
            // If the connection has not been opened yet, this access opens it first, and blocks
            // while doing so.
            this.SqlConnection.Close();
        }

        /// <summary>
        /// Creates a dynamic radio station.
        /// </summary>
        /// <param name="sessionId">Session ID that the dynamic radio station will be created in.</param>
        /// <param name="user">User to create the station for.</param>
        /// <param name="seeds">Seeds that make up the station.</param>
        /// <param name="shareId">The share ID of the station.</param>
        /// <param name="stationName">Name of the station to create.</param>
        /// <exception cref="ArgumentException">
        /// User is <c>null</c> or <paramref name="sessionId"/> is <c>null</c> or empty.
        /// </exception>
        public void CreateDynamicStation(string sessionId, IUserId user, SeedCollection seeds, string shareId, string stationName)
        {
            if (string.IsNullOrEmpty(sessionId))
            {
                throw new ArgumentException("sessionId cannot be null or empty.");
            }

            if (user == null || string.IsNullOrEmpty(user.Id))
            {
                throw new ArgumentException("user is null or does not contain an user ID");
            }

            var jsonSeed = new JObject();
            if (seeds != null)
            {
                seeds.WriteTo(jsonSeed, true);
            }

            this.PerformDatabaseWriteAction(() =>
                {
                    // The seeds are stored as compact JSON, and an empty object is stored when
                    // there are no seeds. GetDynamicStation and RemoveDynamicStation find rows by
                    // exact string equality. They must therefore serialize the seeds the same way,
                    // with WriteTo(..., true) and Formatting.None.
                    this.SqlConnection.Insert(new PlaySession
                    {
                        SessionId = sessionId,
                        UserId = user.Id,
                        Seeds = jsonSeed.ToString(Formatting.None),
                        ShareId = shareId,
                        Name = stationName
                    });
                });
        }

        /// <summary>
        /// Creates an offline mix.
        /// </summary>
        /// <param name="mix">The mix to create offline.</param>
        /// <param name="lastDownloadedDate">The date that the mix was saved for offline play.</param>
        /// <returns>The ID of the offline mix.</returns>
        public int CreateOfflineMix(Mix mix, DateTime lastDownloadedDate)
        {
            return this.PerformDatabaseWriteFunction(() =>
            {
                var offlineMix = new OfflineMixData()
                    {
                        LastDownloadedDate = lastDownloadedDate,
                        Name = mix.Name,
                        ServiceId = mix.GetServiceId(),
                        IsSeeded = string.IsNullOrEmpty(mix.Id),
                        Thumb = mix.Thumb200Uri != null ? mix.Thumb200Uri.ToString() : null
                    };

                this.SqlConnection.Insert(offlineMix);

                // The Id is read back after Insert, which relies on Insert filling in the
                // generated key on the object.
                return offlineMix.Id;
            });
        }

        /// <summary>
        /// Adds an offline mix download to the database.
        /// </summary>
        /// <param name="downloadId">The ID used in the download manager to download the mix.</param>
        /// <param name="mixId">The ID of the offline mix.</param>
        /// <param name="fileName">The name of the file to save the offline media as.</param>
        /// <exception cref="ArgumentException">The <paramref name="fileName"/> is not unique.</exception>
        public void AddOfflineMixDownload(string downloadId, string mixId, string fileName)
        {
            this.PerformDatabaseWriteAction(() =>
            {
                if (this.SqlConnection.Table<DownloadManager>().Where(x => x.FileName == fileName && (x.MixId != mixId || x.DownloadId != downloadId)).Any())
                {
                    // Throwing inside the write action rolls back the transaction before the
                    // exception reaches the caller.
                    throw new ArgumentException("FileName must be unique");
                }

                // A mix and download ID pair that is already recorded is not inserted again, so
                // repeated calls add only one row.
                if (!this.SqlConnection.Table<DownloadManager>().Where(x => x.MixId == mixId && x.DownloadId == downloadId).Any())
                {
                    this.SqlConnection.Insert(new DownloadManager { MixId = mixId, DownloadId = downloadId, FileName = fileName });
                }
            });
        }

        /// <summary>
        /// Removes the offline mix download from the database.
        /// </summary>
        /// <param name="mixId">The ID of the offline mix to remove from the list of downloads.</param>
        public void RemoveOfflineMixDownload(string mixId)
        {
            this.PerformDatabaseWriteAction(() =>
            {
                foreach (var download in this.SqlConnection.Table<DownloadManager>().Where(x => x.MixId == mixId))
                {
                    this.SqlConnection.Delete<DownloadManager>(download.Id);
                }
            });
        }

        /// <summary>
        /// Removes a offline mix download from the database.
        /// </summary>
        /// <param name="downloadId">The ID of the offline download.</param>
        public void RemoveOfflineDownload(string downloadId)
        {
            this.PerformDatabaseWriteAction(
                () =>
                    {
                        var download = this.SqlConnection.Table<DownloadManager>().SingleOrDefault(x => x.DownloadId == downloadId);
                        if (download != null)
                        {
                            this.SqlConnection.Delete<DownloadManager>(download.Id);
                        }
                    });
        }

        /// <summary>
        /// Fetches the mix download with the specified mix ID.
        /// </summary>
        /// <param name="mixId">The ID of the mix download to fetch.</param>
        /// <returns>The offline mix download with the specified ID.</returns>
        public IList<Offline.Types.DownloadManager> FetchOfflineMixDownload(string mixId)
        {
            var downloads =
                this.PerformDatabaseRead(
                    () => this.SqlConnection.Table<DownloadManager>().Where(x => x.MixId == mixId).ToList());

            return downloads.Select(x => x.ToExternalType()).ToList();
        }

        /// <summary>
        /// Stores track data for an offline station.
        /// </summary>
        /// <param name="mix">The stream to create.</param>
        /// <param name="track">The PlaylistItemTrack that needs to be saved alongside stream.</param>
        /// <returns>The ID of the track.</returns>
        public int CreateTrackForOfflineStation(Mix mix, IPlaylistItem track)
        {
            return this.PerformDatabaseWriteFunction(() =>
                {
                    if (mix == null)
                    {
                        throw new ArgumentNullException("mix");
                    }

                    if (track == null)
                    {
                        throw new ArgumentNullException("track");
                    }

                    // Find corresponding Mix that we should already have in database.
                    var serviceId = mix.GetServiceId(); // evaluated here: the query translator cannot call methods
                    var offlineMix = this.SqlConnection.Table<OfflineMixData>().SingleOrDefault(x => x.ServiceId == serviceId);

                    if (offlineMix != null)
                    {
                        var offlineTrackData = new OfflineTrackData
                            {
                                ArtistName = track.ArtistName,
                                ArtistId = track.ArtistId,
                                OfflineMixId = offlineMix.Id,
                                ServiceId = track.StoreId,
                                TrackName = track.Name,
                                IsOfflined = false,
                                Quality = track.Quality
                            };

                        this.SqlConnection.Insert(offlineTrackData);
                        return offlineTrackData.Id;
                    }

                    // A return of 0 means no track was stored, because no offline mix exists yet
                    // for this service ID.
                    return 0;
                });
        }

        /// <summary>
        /// Deletes an offline mix with the specified mix.
        /// </summary>
        /// <param name="mix">The mix to find and delete.</param>
        public void DeleteOfflineMix(Mix mix)
        {
            this.PerformDatabaseWriteAction(() =>
            {
                var stationId = mix.GetServiceId();

                var offlineMix = this.SqlConnection.Table<OfflineMixData>().SingleOrDefault(x => x.ServiceId == stationId);

                if (offlineMix != null)
                {
                    // The tracks are deleted before their mix, all in one transaction. No track
                    // row is left pointing at a removed mix.
                    var offlineTracks = this.SqlConnection.Table<OfflineTrackData>().Where(x => x.OfflineMixId == offlineMix.Id);

                    foreach (var track in offlineTracks)
                    {
                        this.SqlConnection.Delete<OfflineTrackData>(track.Id);
                    }

                    this.SqlConnection.Delete<OfflineMixData>(offlineMix.Id);
                }

                // Offline play history for the station is removed even when no offline mix row was
                // found. Online history entries for the same station ID are kept.
                var playHistories = this.SqlConnection.Table<RecentMix>().Where(x => x.StationId == stationId && x.IsOffline);

                foreach (var playHistory in playHistories)
                {
                    this.SqlConnection.Delete<RecentMix>(playHistory.Id);
                }
            });
        }

        /// <summary>
        /// The total number of skips the user has performed so far in radio.
        /// </summary>
        /// <param name="dateTime">The date from which to fetch skip count.</param>
        /// <returns>An integer value representing the total number of skip events the user has made in radio since a date.</returns>
        public int FetchNumberOfSkipsSince(DateTime dateTime)
        {
            // Skips are stored with DateTime.UtcNow, so the bound is converted to UTC before
            // comparing. The comparison is strictly after, so a skip at exactly dateTime is not
            // counted.
            return
                this.PerformDatabaseRead(
                    () => this.SqlConnection.ExecuteScalar<int>("SELECT count(*) FROM SkipEvent WHERE OccurrenceTime > ?", dateTime.ToUniversalTime()));
        }

        /// <summary>
        /// Fetches the offline mix data for a particular mix.
        /// </summary>
        /// <param name="mix">The mix from which to fetch the data.</param>
        /// <returns>The offline mix data.</returns>
        public Offline.Types.OfflineMixData FetchOfflineMixData(Mix mix)
        {
            var serviceId = mix.GetServiceId(); // evaluated here: the query translator cannot call methods
            var data =
                this.PerformDatabaseRead(
                    () => this.SqlConnection.Table<OfflineMixData>().FirstOrDefault(x => x.ServiceId == serviceId));

            return data == null ? null : data.ToExternalType();
        }

        /// <summary>
        /// Fetches a <see cref="IList{T}"/> of <see cref="OfflineMixData"/> for all the offlined mixes.
        /// </summary>
        /// <returns>A <see cref="IList{T}"/> of <see cref="OfflineMixData"/> for all the offlined mixes.</returns>
        public IList<Offline.Types.OfflineMixData> FetchOfflineMixesData()
        {
            var data =
                this.PerformDatabaseRead(
                    () => this.SqlConnection.Table<OfflineMixData>().ToList());

            return data.Select(x => x.ToExternalType()).ToList();
        }

        /// <summary>
        /// Fetches the service IDs that are in use by the offline composite system.
        /// </summary>
        /// <returns>A list of service IDs that are in use by the offline composite system.</returns>
        public IList<string> FetchOfflineServiceIdsInUse()
        {
            return this.PerformDatabaseRead(() =>
            {
                var serviceTrackIds = (from track in this.SqlConnection.Table<OfflineTrackData>().AsEnumerable() select track.ServiceId);
                var serviceMixIds = (from mix in this.SqlConnection.Table<OfflineMixData>().AsEnumerable() select mix.ServiceId);

                // Union drops duplicates, so an ID used by both a track and a mix appears once.
                return serviceTrackIds.Union(serviceMixIds).ToList();
            });
        }

        /// <summary>
        /// Fetches recent station play history at or below the count specified.
        /// </summary>
        /// <param name="numberToFetch">The number of stations to retrieve.</param>
        /// <returns>An <see cref="IList{T}"/> where T is <see cref="RecentMix"/> representing the user's
        /// recent play history of stations.</returns>
        public IList<Playlists.Types.RecentMix> FetchStationPlayHistory(int? numberToFetch = null)
        {
            var recents =
                this.PerformDatabaseRead(
                    () =>
                    this.SqlConnection.Table<RecentMix>().Where(x => x.IsPlayMe == false).OrderByDescending(x => x.Id).Distinct(new RecentMixEquivalencyComparer()).Take(numberToFetch ?? 50).ToList());

            return recents.Select(x => x.ToExternalType()).ToList();
        }

        /// <summary>
        /// Fetches recent artist mixes at or below the count specified.
        /// </summary>
        /// <param name="numberToFetch">The number of mixes to retrieve.</param>
        /// <returns>An <see cref="IList{T}"/> where T is <see cref="RecentMix"/> representing the user's
        /// recent mixes.</returns>
        public IList<Playlists.Types.RecentMix> FetchRecentArtistMixes(int? numberToFetch = null)
        {
            var recents =
                this.PerformDatabaseRead(
                    () =>
                    this.SqlConnection.Table<RecentMix>().Where(x => x.IsSeeded && x.IsPlayMe == false && x.IsOffline == false && x.IsRemoved == false).OrderByDescending(x => x.Id).Distinct(new RecentMixEquivalencyComparer()).Take(numberToFetch ?? 50).ToList());

            return recents.Select(x => x.ToExternalType()).ToList();
        }

        /// <summary>
        /// Fetches all of the tracks for an offline mix.
        /// </summary>
        /// <param name="mix">The mix to fetch the tracks for.</param>
        /// <returns>A list of <see cref="OfflineTrackData"/>.</returns>
        public IList<Offline.Types.OfflineTrackData> FetchTracksForOfflineMix(Mix mix)
        {
            return this.PerformDatabaseRead(() =>
            {
                var serviceId = mix.GetServiceId(); // evaluated here: the query translator cannot call methods
                var offlineMix = this.SqlConnection.Table<OfflineMixData>().SingleOrDefault(x => x.ServiceId == serviceId);

                if (offlineMix != null)
                {
                    // Ordering by Id returns the tracks in the order they were stored for the mix.
                    var tracksForMix = this.SqlConnection.Table<OfflineTrackData>().Where(x => x.OfflineMixId == offlineMix.Id).OrderBy(x => x.Id);

                    return tracksForMix.Select(x => x.ToExternalType()).ToList();
                }

                // An unknown mix yields an empty list rather than null.
                return new List<Offline.Types.OfflineTrackData>();
            });
        }

        /// <summary>
        /// Gets a dynamic station with the specified user and seeds.
        /// </summary>
        /// <param name="user">
        /// User to create the station for.
        /// </param>
        /// <param name="seeds">
        /// Seeds that make up the station.
        /// </param>
        /// <param name="shareId">
        /// The share id of the specified station.
        /// </param>
        /// <returns>The specified play session.</returns>
        public Playlists.Types.PlaySession GetDynamicStation(IUserId user, SeedCollection seeds = null, string shareId = null)
        {
            if (user == null || string.IsNullOrEmpty(user.Id))
            {
                throw new ArgumentException("user is null or does not contain an user ID");
            }

            // This must build the JSON exactly as CreateDynamicStation did, or the string
            // comparison below finds no match.
            var jsonSeed = new JObject();
            if (seeds != null)
            {
                seeds.WriteTo(jsonSeed, true);
            }

            var jsonSeedString = jsonSeed.ToString(Formatting.None);
            var returnedStation = this.PerformDatabaseRead(
                () =>
                this.SqlConnection.Table<PlaySession>()
                    .FirstOrDefault(
                        session =>
                        session.UserId == user.Id && session.ShareId == shareId && session.Seeds == jsonSeedString));

            return returnedStation == null ? null : returnedStation.ToExternalType();
        }

        /// <summary>
        /// Gets the collection of dynamic stations the user has started.
        /// </summary>
        /// <param name="maxStations">The max number of stations to retrieve.</param>
        /// <returns>The collection of dynamic stations.</returns>
        public IList<Mix> GetDynamicStations(int maxStations)
        {
            // There is no explicit ordering, so which sessions fall within maxStations depends on
            // the table's natural order.
            var sessions = this.PerformDatabaseRead(
                () =>
                this.SqlConnection.Table<PlaySession>().Take(maxStations).ToList());
            IList<Mix> mixes = new List<Mix>();
            if (sessions != null)
            {
                foreach (var session in sessions)
                {
                    // The display name joins the seed names. For example, seeds named "A" and "B"
                    // give "A, B".
                    var mix = new Mix { Seeds = SeedCollection.Parse(session.Seeds) };

                    // Create a name from combined seed names.
                    mix.Name = string.Join(", ", mix.Seeds.Select(x => x.Name));
                    mixes.Add(mix);
                }
            }

            return mixes;
        }

        /// <summary>
        /// Retrieves the last known play index for a mix, if the index is available.
        /// </summary>
        /// <param name="mix">The mix for which the track index is needed.</param>
        /// <param name="playIndex">The track index to update, if found.</param>
        public void GetLastPlayIndexForMixIfAvailable(Mix mix, ref int playIndex)
        {
            // The newest history entry wins, and it must match both the station ID and the offline
            // flag of the mix. An index of -1 means no track has been recorded, and playIndex is
            // left unchanged.
            var serviceId = mix.GetServiceId(); // evaluated here: the query translator cannot call methods
            var lastPlayedMix = this.PerformDatabaseRead(() => this.SqlConnection.Table<RecentMix>().OrderByDescending(x => x.Id)).FirstOrDefault(x => x.StationId == serviceId && x.IsOffline == mix.IsOffline);

            // Update the play index if it is available.
            if (lastPlayedMix != null && lastPlayedMix.LastPlayedTrackIndex > -1)
            {
                playIndex = lastPlayedMix.LastPlayedTrackIndex;
            }
        }

        /// <summary>
        /// Gets the next play index for mix if available.
        /// </summary>
        /// <param name="mix">The mix to get the next play index for.</param>
        /// <param name="nextPlayIndex">The next index if it is available.</param>
        public void GetNextPlayIndexForMixIfAvailable(Mix mix, ref int nextPlayIndex)
        {
            // -1 marks "not found", so nextPlayIndex is only changed when an index exists. For
            // example, a last index of 4 sets nextPlayIndex to 5.
            var playIndex = -1;
            this.GetLastPlayIndexForMixIfAvailable(mix, ref playIndex);

            if (playIndex > -1)
            {
                nextPlayIndex = ++playIndex;
            }
        }

        /// <summary>
        /// Marks an offline mix as complete.
        /// </summary>
        /// <param name="mix">The mix to mark as completed.</param>
        public void MarkOfflineMixComplete(Mix mix)
        {
            this.PerformDatabaseWriteAction(() =>
                {
                    if (mix == null)
                    {
                        throw new ArgumentNullException("mix");
                    }

                    var serviceId = mix.GetServiceId(); // evaluated here: the query translator cannot call methods
                    var offlineMix = this.SqlConnection.Table<OfflineMixData>().SingleOrDefault(x => x.ServiceId == serviceId);

                    if (offlineMix != null)
                    {
                        offlineMix.IsComplete = true;
                        this.SqlConnection.Update(offlineMix);
                    }
                });
        }

        /// <summary>
        /// Marks an offline track as being on the file system and ready for play offline.
        /// </summary>
        /// <param name="trackId">The ID of the track to mark as ready.</param>
        public void MarkOfflineTrackAsReady(int trackId)
        {
            this.PerformDatabaseWriteAction(() =>
            {
                var offlineTrack = this.SqlConnection.Table<OfflineTrackData>().FirstOrDefault(x => x.Id == trackId);

                if (offlineTrack != null)
                {
                    offlineTrack.IsOfflined = true;
                    this.SqlConnection.Update(offlineTrack);
                }
            });
        }

        /// <summary>
        /// Records the last played track index for a mix.
        /// </summary>
        /// <param name="mix">The mix to record the last played track index for.</param>
        /// <param name="trackIndex">The index of the last played track index.</param>
        public void RecordLastPlayedTrackIndexForMix(Mix mix, int trackIndex)
        {
            this.PerformDatabaseWriteAction(() =>
            {
                    // Select the last matching radio station entry from the recent radio station play history.
                    var serviceId = mix.GetServiceId(); // evaluated here: the query translator cannot call methods
                    var lastMatchingPlayedRadioStationInHistory =
                        this.SqlConnection.Table<RecentMix>()
                            .OrderByDescending(x => x.Id)
                            .FirstOrDefault(x => x.StationId == serviceId && x.IsOffline == mix.IsOffline);

                    // Update the track index if at least one such station was found.
                    if (lastMatchingPlayedRadioStationInHistory != null)
                    {
                        // Only the newest matching history entry is updated. Older plays of the
                        // same station keep their index.
                        lastMatchingPlayedRadioStationInHistory.LastPlayedTrackIndex = trackIndex;
                        this.SqlConnection.Update(lastMatchingPlayedRadioStationInHistory);
                    }
            });
        }

        /// <summary>
        /// Records a garvato skip.
        /// </summary>
        public void RecordGarvaToSkip()
        {
            this.PerformDatabaseWriteAction(() => this.SqlConnection.Insert(new SkipEvent { OccurrenceTime = DateTime.UtcNow }));
        }

        /// <summary>
        /// Records a play of a station including users on-demand created stations.
        /// </summary>
        /// <param name="station">The station to record.</param>
        public void RecordStationPlay(Mix station)
        {
            // The entry is built before taking the lock, so the lock is held only for the insert.
            // IsSeeded is false when there are no seeds or when any seed is a UserId seed.
            // IsPlayMe looks only at the first seed. LastPlayedTrackIndex starts at -1, meaning no
            // track has been played yet.
            var stationPlay = new RecentMix
                {
                    ArtworkUri = station.Thumb200Uri != null ? station.Thumb200Uri.AbsoluteUri : string.Empty,
                    Name = station.Name,
                    StationId = station.GetServiceId(),
                    IsSeeded =
                        station.Seeds.AnySafe()
                        && station.Seeds.All(x => x.Type != SeedType.UserId),
                    IsPlayMe =
                        station.Seeds.AnySafe()
                        && station.Seeds.First().Type == SeedType.PlayMe,
                    IsOffline = station.IsOffline,
                    LastPlayedTrackIndex = -1
                };

            this.PerformDatabaseWriteAction(() => this.SqlConnection.Insert(stationPlay));
        }

        /// <summary>
        /// Remove a created station from the history.
        /// </summary>
        /// <param name="mix">The station to remove.</param>
        public void RemoveCreatedStation(Playlists.Types.RecentMix mix)
        {
            this.PerformDatabaseWriteAction(()
                => { mix.IsRemoved = true;
                    this.SqlConnection.Update(RecentMix.ToInternalType(mix)); });
        }

        /// <summary>
        /// Removes a dynamic station from the list of those that the user has played.
        /// </summary>
        /// <param name="sessionId">The session ID of the dynamic session.</param>
        /// <returns>The session data that was removed.</returns>
        public IDynamicSessionData RemoveDynamicStation(string sessionId)
        {
            // An empty session ID is rejected with the same exception as a null one.
            if (string.IsNullOrEmpty(sessionId))
            {
                throw new ArgumentNullException("sessionId");
            }

            var returnedStation = this.PerformDatabaseRead(
                () => this.SqlConnection.Table<PlaySession>().FirstOrDefault(ps => ps.SessionId == sessionId));

            if (returnedStation != null)
            {
                this.PerformDatabaseWriteAction(() => this.SqlConnection.Delete(returnedStation));
                var data = new DynamicSessionData
                    {
                        Seeds = SeedCollection.Parse(returnedStation.Seeds), 
                        ShareId = returnedStation.ShareId
                    };

                return data;
            }

            return null;
        }

        /// <summary>
        /// Removes a dynamic station from the list of those that the user has played.
        /// </summary>
        /// <param name="seeds">The seeds that identify the dynamic station.</param>
        public void RemoveDynamicStation(SeedCollection seeds)
        {
            // An empty seed collection is rejected with ArgumentNullException.
            if (!seeds.Any())
            {
                throw new ArgumentNullException("seeds");
            }

            var jsonSeed = new JObject();
            seeds.WriteTo(jsonSeed, true);
            // The serialized form must match CreateDynamicStation byte for byte, because the
            // lookup below compares whole strings.
            var jsonSeedString = jsonSeed.ToString(Formatting.None);

            var returnedStation = this.PerformDatabaseRead(
                () => this.SqlConnection.Table<PlaySession>().FirstOrDefault(s => s.Seeds == jsonSeedString));

            if (returnedStation != null)
            {
                this.PerformDatabaseWriteAction(() => this.SqlConnection.Delete(returnedStation));
            }
        }

        /// <summary>
        /// Resets the skips the user has performed so far in radio.
        /// </summary>
        public void ResetSkips()
        {
            this.PerformDatabaseWriteAction(() => this.SqlConnection.Execute("DELETE FROM SkipEvent"));
        }

        /// <summary>
        /// Updates an offline mix with a new refresh date for an offline mix ready for a refresh.
        /// </summary>
        /// <param name="mix">The mix to mark as refreshed.</param>
        /// <param name="lastDownloadedDate">The new date that the mix was refreshed at.</param>
        public void UpdateOfflineMixForRefresh(Mix mix, DateTime lastDownloadedDate)
        {
            this.PerformDatabaseWriteAction(() =>
                {
                    var serviceId = mix.GetServiceId(); // evaluated here: the query translator cannot call methods
                    var mixData = this.SqlConnection.Table<OfflineMixData>().SingleOrDefault(x => x.ServiceId == serviceId);

                    if (mixData != null)
                    {
                        mixData.LastDownloadedDate = lastDownloadedDate;
                        // Completion is cleared and the old tracks are deleted in the same
                        // transaction. The refreshed mix then starts incomplete with no tracks,
                        // and never keeps the old tracks under the new date.
                        mixData.IsComplete = false;

                        this.SqlConnection.Update(mixData);

                        var tracksToDelete = this.SqlConnection.Table<OfflineTrackData>().Where(x => x.OfflineMixId == mixData.Id);

                        foreach (var track in tracksToDelete)
                        {
                            this.SqlConnection.Delete<OfflineTrackData>(track.Id);
                        }
                    }
                });
        }

        /// <summary>
        /// Updates the offline mix session ID of the previous session.
        /// </summary>
        /// <param name="mix">The mix ID to update the session ID for.</param>
        /// <param name="sessionId">The new session ID to save for the offline mix.</param>
        public void UpdateOfflineMixSessionId(Mix mix, string sessionId)
        {
            this.PerformDatabaseWriteAction(() =>
                {
                    // This nested read takes the lock this thread already holds. A C# lock is
                    // re-entrant on the same thread, so this does not deadlock.
                    var serviceId = mix.GetServiceId(); // evaluated here: the query translator cannot call methods
                    var mixData = this.PerformDatabaseRead(() => this.SqlConnection.Table<OfflineMixData>().SingleOrDefault(x => x.ServiceId == serviceId));

                    if (mixData != null)
                    {
                        mixData.SessionId = sessionId;
                        this.SqlConnection.Update(mixData);
                    }
                });
        }

        /// <summary>
        /// Removes an offline track.
        /// </summary>
        /// <param name="trackId">The ID of the track to remove.</param>
        public void RemoveOfflineTrack(int trackId)
        {
            this.PerformDatabaseWriteAction(() =>
                {
                    var offlineTrack = this.SqlConnection.Table<OfflineTrackData>().FirstOrDefault(x => x.Id == trackId);

                    if (offlineTrack != null)
                    {
                        this.SqlConnection.Delete<OfflineTrackData>(offlineTrack.Id);
                    }
                });
        }

        /// <summary>
        /// Performs a database read on the database connection.
        /// </summary>
        /// <typeparam name="T">The type to return.</typeparam>
        /// <param name="func">The read function.</param>
        /// <returns>The item of type <typeparamref name="T"/>.</returns>
        private T PerformDatabaseRead<T>(Func<T> func)
        {
            lock (SqlConnectionLock)
            {
                // Reads take the same lock as writes. A read therefore never runs between the
                // steps of a write transaction that is still open on the shared connection.
                return func.Invoke();
            }
        }

        /// <summary>
        /// Performs a database write operation, by locking, opening a transaction and then invoking the <see cref="Action"/>. On success the
        /// transaction is committed, otherwise it is rolled back and the error is rethrown.
        /// </summary>
        /// <param name="action">The action to invoke.</param>
        /// <remarks>All SQL write operations must call this method to ensure thread safety.</remarks>
        private void PerformDatabaseWriteAction(Action action)
        {
            lock (SqlConnectionLock)
            {
                // The transaction is opened only while the lock is held, so at most one
                // transaction is open at a time. All the steps of an action commit together or not
                // at all.
                this.SqlConnection.BeginTransaction();

                try
                {
                    action.Invoke();
                    this.SqlConnection.Commit();
                }
                catch (Exception ex)
                {
                    Logger.Error(this, "An error occurred when performing a database write action.  Exception rethrown: {0}", ex);
                    // The rollback undoes every step the action already ran before it threw. For
                    // example, track rows deleted before a failing mix delete come back, and then
                    // the original exception reaches the caller.
                    this.SqlConnection.Rollback();

                    throw;
                }
            }
        }

        /// <summary>
        /// Performs a database write operation, by locking, opening a transaction and then invoking the <see cref="Func{T}"/>. On success the
        /// transaction is committed, otherwise it is rolled back and the error is rethrown.
        /// </summary>
        /// <typeparam name="T">The type to return.</typeparam>
        /// <param name="func">The function to invoke.</param>
        /// <returns>The instance of the object of type <typeparamref name="T"/>.</returns>
        /// <remarks>All SQL write operations must call this method to ensure thread safety.</remarks>
        private T PerformDatabaseWriteFunction<T>(Func<T> func)
        {
            lock (SqlConnectionLock)
            {
                // The result is only returned after the commit succeeds. A caller therefore never
                // receives an ID from an insert that was rolled back.
                T result;

                this.SqlConnection.BeginTransaction();

                try
                {
                    result = func.Invoke();
                    this.SqlConnection.Commit();
                }
                catch (Exception ex)
                {
                    Logger.Error(this, "An error occurred when performing a database write action.  Exception rethrown: {0}", ex);
                    this.SqlConnection.Rollback();

                    throw;
                }

                return result;
            }
        }

        /// <summary>
        /// Fetches the recent artist (seeded) mixes as mixes.
        /// </summary>
        IList<Mix> IMusicDataContext.FetchRecentArtistMixes(int? numberToFetch)
        {
            return this.FetchRecentArtistMixes(numberToFetch).Select(x => RecentMix.ToInternalType(x).ToMix()).ToList();
        }

        /// <summary>
        /// Adds an artist mix to the recent artist mixes by recording it as played.
        /// </summary>
        public void AddArtistMix(Mix mix)
        {
            this.RecordStationPlay(mix);
        }

        /// <summary>
        /// Removes a created station from the history: every entry of the station is marked removed.
        /// </summary>
        public void RemoveCreatedStation(Mix mix)
        {
            string stationId = mix.GetServiceId();
            this.PerformDatabaseWriteAction(() =>
            {
                foreach (var recentMix in this.SqlConnection.Table<RecentMix>().Where(x => x.StationId == stationId && x.IsRemoved == false).ToList())
                {
                    recentMix.IsRemoved = true;
                    this.SqlConnection.Update(recentMix);
                }
            });
        }

        /// <summary>
        /// Records the next track to play of an offline mix.
        /// </summary>
        public void UpdateOfflineMixNextTrackIndex(Mix mix, int index)
        {
            string serviceId = mix.GetServiceId();
            this.PerformDatabaseWriteAction(() =>
            {
                var offlineMix = this.SqlConnection.Table<OfflineMixData>().FirstOrDefault(x => x.ServiceId == serviceId);
                if (offlineMix != null)
                {
                    offlineMix.NextTrackIndex = index;
                    this.SqlConnection.Update(offlineMix);
                }
            });
        }

        /// <summary>
        /// Represents dynamic station information.
        /// </summary>
        public class DynamicSessionData : IDynamicSessionData
        {
            /// <summary>
            /// Gets the seeds for the dynamic station.
            /// </summary>
            public SeedCollection Seeds { get; internal set; }

            /// <summary>
            /// Gets the share ID of the dynamic station.
            /// </summary>
            public string ShareId { get; internal set; }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using GarvaTo.Features.Account;
using GarvaTo.Features.Database.RadioData.Internal;
using GarvaTo.Features.Database.RadioData.Internal.Types;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Offline;
using GarvaTo.Features.Playlists;
using GarvaTo.Features.Utilities.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GarvaTo.Types;
using SQLite.Net;

namespace GarvaTo.Features.RadioData
{
    /// <summary>
    /// Provides common interactions with the application database
    /// </summary>
    public sealed class MusicDataContext : IMusicDataContext
    {
        /// <summary>
        /// One static lock shared by every instance. Reads and writes from all contexts in the
        /// process are serialized through it, including the transaction begin, commit and rollback.
        /// </summary>
        private static readonly object SqlConnectionLock = new object();
        private readonly MusicDatabaseInitializer _musicDatabaseInitializer;

        private SQLiteConnection _sqlConnection;

        /// <summary>
        /// Initializes a new instance of the <see cref="MusicDataContext"/>.
        /// </summary>
        /// <param name="musicDatabaseInitializer">The music database initializer instance.</param>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="musicDatabaseInitializer"/> is null.</exception>
        public MusicDataContext(MusicDatabaseInitializer musicDatabaseInitializer)
        {
            if (musicDatabaseInitializer == null)
            {
                throw new ArgumentNullException("musicDatabaseInitializer");
            }

            _musicDatabaseInitializer = musicDatabaseInitializer;
        }

        internal SQLiteConnection SqlConnection
        {
            get
            {
                // If the sqlConnection is not locally set, get it from the music database initializer.
                return _sqlConnection ?? (_sqlConnection = _musicDatabaseInitializer.ObtainConnectionAsync().Result /* Task type. */ );
            }
            set
            {
                _sqlConnection = value;
            }
        }

        /// <summary>
        /// Performs a read on the database, this will block if there are any writes being performed 
        /// on the database.
        /// </summary>
        /// <typeparam name="T">Type that is returned from the read action.</typeparam>
        /// <param name="func">Function to perform while blocking on read/write to database.</param>
        /// <returns>The result of query in the func.</returns>
        private static T PerformDatabaseRead<T>(Func<T> func)
        {
            lock (SqlConnectionLock)
            {
                return func.Invoke();
            }
        }

        /// <summary>
        /// Performs a write on the database, this will block if there are any reads being performed on the database.
        /// Uses transactions under the hood therefore don't call this within another write or transactions will break
        /// as different threads will attemp to start/commit the transaction.
        /// </summary>
        /// <param name="action">Action to perform while blocking on read/write to database.</param>
        private void PerformDatabaseWriteAction(Action action)
        {
            lock (SqlConnectionLock)
            {
                // The transaction is started inside the lock, so no other read or write can
                // interleave between begin and commit on the shared connection.
                SqlConnection.BeginTransaction();
                try
                {
                    action.Invoke();
                    SqlConnection.Commit();
                }
                catch (Exception ex)
                {
                    // The rollback undoes every insert, update and delete made by the action. The
                    // exception is rethrown, so callers still see the failure.
                    Logger.Error(this, "An error occurred when performing a database write action.  Exception rethrown: {0}", ex);
                    SqlConnection.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Performs a write on the database, this will block if there are any reads being performed on the database.
        /// Uses transactions under the hood therefore don't call this within another write or transactions will break
        /// as different threads will attemp to start/commit the transaction.
        /// </summary>
        /// <param name="func">Function to perform while blocking on read/write to database.</param>
        /// <returns>The write result.</returns>
        private T PerformDatabaseWriteFunction<T>(Func<T> func)
        {
            lock (SqlConnectionLock)
            {
                // This has the same begin, commit and rollback pattern as
                // PerformDatabaseWriteAction. The result is returned only after the commit
                // succeeds, so a caller never gets an Id from a rolled-back insert.
                SqlConnection.BeginTransaction();
                try
                {
                    var result = func.Invoke();
                    SqlConnection.Commit();
                    return result;
                }
                catch (Exception ex)
                {
                    Logger.Error(this, "An error occurred when performing a database write action.  Exception rethrown: {0}", ex);
                    SqlConnection.Rollback();
                    throw;
                }
            }
        }

        #region Implementation of IMusicDataContext

        /// <summary>
        /// Create or update a dynamic station
        /// </summary>
        /// <param name="sessionId">The session ID which did the action</param>
        /// <param name="user">The ID of the user who initiated the session</param>
        /// <param name="seeds">The SeedCollection which made up the station</param>
        /// <param name="shareId">The share ID, if there is one</param>
        /// <param name="stationName">this is the melange of artists names for the station</param>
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

            // The seeds are serialized with Formatting.None so that the stored string matches the
            // lookups in GetDynamicStation and RemoveDynamicStation exactly. With null seeds, an
            // empty object is stored.
            var jsonSeed = new JObject();
            if (seeds != null)
            {
                seeds.WriteTo(jsonSeed, true);
            }

            PerformDatabaseWriteAction(() =>
            {
                SqlConnection.Insert(
                    new PlaySession
                    {
                        SessionId = sessionId,
                        UserId = user.Id,
                        Seeds = jsonSeed.ToString(Formatting.None),
                        ShareId = shareId,
                        Name = stationName
                    }
                );
            });
        }

        /// <summary>
        /// Completely closes the connection to the database.
        /// </summary>
        public void CloseDatabase()
        {
            SqlConnection.Close();
        }

        /// <summary>
        /// Writes a row to the OfflineMix table (when a new offline dynamic station is created).
        /// </summary>
        /// <param name="mix">The Mix that has been created.</param>
        /// <param name="lastDownloadedDate">The date of the last download of the mix.</param>
        /// <returns>Returns the Primary Key auto incremented Id.</returns>
        public int CreateOfflineMix(Mix mix, DateTime lastDownloadedDate)
        {
            return PerformDatabaseWriteFunction(() =>
            {
                var result = new OfflineMixData
                {
                    LastDownloadedDate = lastDownloadedDate,
                    Name = mix.Name,
                    ServiceId = mix.GetServiceId(),
                    IsSeeded = string.IsNullOrEmpty(mix.Id), // This is going to be a seeded station (behaviour may change in the future) 
                    Thumb = mix.Thumb200Uri != null ? mix.Thumb200Uri.ToString() : null
                };

                // Insert fills the auto-incremented Id on the object, which is why result.Id is
                // read after the insert and not before.
                SqlConnection.Insert(result);
                return result.Id;
            });
        }

        /// <summary>
        /// Adds an offline mix to the downloadManager table.
        /// </summary>
        /// <param name="downloadId">The downloadId to associate with the OfflineMix.</param>
        /// <param name="mixId">The mixId to use as part of the composite key.</param>
        /// <param name="fileName">this is the name that is actually given to the file that is downloaded</param>
        public void AddOfflineMixDownload(string downloadId, string mixId, string fileName)
        {
            PerformDatabaseWriteAction(() =>
            {
                var table = SqlConnection.Table<DownloadManager>();

                // FileName must be unique to be safe
                var outcome = from DownloadManager x in table
                              where x.FileName == fileName && (x.MixId != mixId || x.DownloadId != downloadId)
                              select x;
                if (outcome.Any())
                {
                    throw new ArgumentException("FileName must be unique");
                }

                var addedDownload = from DownloadManager x in table
                                    where x.MixId == mixId && x.DownloadId == downloadId
                                    select x;

                // Only insert if downloadId does not exist
                if (addedDownload.Any() == false)
                {
                    // The fileName is checked for uniqueness and stored in the new row.
                    SqlConnection.Insert(
                        new DownloadManager
                        {
                            MixId = mixId,
                            DownloadId = downloadId,
                            FileName = fileName
                        });
                }
            });
        }

        /// <summary>
        /// Removes all OfflineMixes for a given mixId.
        /// </summary>
        /// <param name="mixId">The mixId in the composite key.</param>
        public void RemoveOfflineMixDownload(string mixId)
        {
            PerformDatabaseWriteAction(() =>
            {
                var result = from DownloadManager x in SqlConnection.Table<DownloadManager>()
                             where x.MixId == mixId
                             select x;

                // Deleting one row at a time inside a single transaction means the rows go
                // together, or none go if a delete fails.
                foreach (var item in result)
                {
                    SqlConnection.Delete<DownloadManager>(item.Id);
                }
            });
        }

        /// <summary>
        /// Removes a downloaded file from the DownloadManager table.
        /// </summary>
        /// <param name="downloadId">The downloadId.</param>
        public void RemoveOfflineDownload(string downloadId)
        {
            PerformDatabaseWriteAction(() =>
            {
                // SingleOrDefault throws if more than one row has this downloadId, and the write
                // is then rolled back.
                var result = SqlConnection.Table<DownloadManager>().SingleOrDefault(x => x.DownloadId == downloadId);

                if (result != null)
                {
                    SqlConnection.Delete<DownloadManager>(result.Id);
                }
            });
        }

        /// <summary>
        /// Fetch all DownloadManager entities with a given mixId.
        /// This should be used (typically) to check whether a Mix has all track
        /// downloads completed.
        /// </summary>
        /// <param name="mixId">The mixId in the composite key.</param>
        public IList<Offline.Types.DownloadManager> FetchOfflineMixDownload(string mixId)
        {
            // ToList runs inside the read lock. Without it, the query would execute later, outside
            // the lock.
            var outcome =
                PerformDatabaseRead(() =>
                    (from DownloadManager x in SqlConnection.Table<DownloadManager>()
                    where x.MixId == mixId
                    select x).ToList()
                );

            return outcome.Select(x => x.ToExternalType()).ToList();
        }

        /// <summary>
        /// Creates a track in an offline station to later download.
        /// </summary>
        /// <param name="mix">The station that is to receive the track.</param>
        /// <param name="track">The track to be downloaded.</param>
        /// <returns>The downloaded track's Id in the database inc'ed PK</returns>
        public int CreateTrackForOfflineStation(Mix mix, IPlaylistItem track)
        {
            return PerformDatabaseWriteFunction(() =>
            {
                // These checks run inside the transaction, so a null argument is logged, rolled
                // back and rethrown from the write helper.
                if (mix == null)
                {
                    throw new ArgumentNullException("mix");
                }
                if (track == null)
                {
                    throw new ArgumentNullException("track");
                }

                // SingleOrDefault throws when two offline mixes share a service id.
                var offlineMix = SqlConnection.Table<OfflineMixData>()
                    .SingleOrDefault(x => x.ServiceId == mix.GetServiceId());

                if (offlineMix != null)
                {
                    var offlineTrack = new OfflineTrackData
                    {
                        ArtistName = track.ArtistName,
                        ArtistId = track.ArtistId,
                        OfflineMixId = offlineMix.Id,
                        ServiceId = track.StoreId,
                        TrackName = track.Name,
                        IsOfflined = false,
                        Quality = track.Quality
                    };

                    SqlConnection.Insert(offlineTrack);
                    return offlineTrack.Id;
                }
                else
                {
                    // A return of 0 means the mix has no offline row and no track was created.
                    // Auto-incremented Ids start above 0, so 0 never names a real track.
                    return default(int);
                }
            });
        }

        /// <summary>
        /// Deletes a Mix and all of its Tracks from the database.
        /// </summary>
        /// <param name="mix">The Mix to delete.</param>
        public void DeleteOfflineMix(Mix mix)
        {
            PerformDatabaseWriteAction(() =>
            {
                // Need to delete the tracks first
                var stationId = mix.GetServiceId();
                var offlineMix = SqlConnection.Table<OfflineMixData>().SingleOrDefault(x => x.ServiceId == stationId);
                if (offlineMix != null)
                {
                    var offlineTracksToDelete = from OfflineTrackData x in SqlConnection.Table<OfflineTrackData>()
                                                where x.OfflineMixId == offlineMix.Id
                                                select x;

                    foreach (var offlineTrackData in offlineTracksToDelete)
                    {
                        SqlConnection.Delete<OfflineTrackData>(offlineTrackData.Id);
                    }
                    SqlConnection.Delete(offlineMix);
                }
            });
        }

        /// <summary>
        /// Fetches the number of skips that have occured since the specified date time.
        /// </summary>
        /// <param name="dateTime">The datetime to fetch skips since.</param>
        /// <returns>The count of the skips.</returns>
        public int FetchNumberOfSkipsSince(DateTime dateTime)
        {
            // The argument is converted to UTC because RecordGarvaToSkip stores DateTime.UtcNow.
            // The comparison is strict: a skip at exactly dateTime is not counted.
            return PerformDatabaseRead(() => SqlConnection.ExecuteScalar<int>("SELECT count(*) FROM SkipEvent WHERE OccurrenceTime > ?", dateTime.ToUniversalTime()));
        }

        /// <summary>
        /// Fetches the Mix data from the database for a given station 
        /// </summary>
        /// <param name="mix">The Mix representing the station</param>
        /// <returns>The OfflineMixData representing the Mix or null if the Mix is not found</returns>
        public Offline.Types.OfflineMixData FetchOfflineMixData(Mix mix)
        {
            var result =
                PerformDatabaseRead(
                    () =>
                        SqlConnection.Table<OfflineMixData>()
                            .FirstOrDefault(x => x.ServiceId == mix.GetServiceId()));

            if (result == null)
            {
                return null;
            }

            return result.ToExternalType();
        }

        /// <summary>
        /// Fetches all the mixes that are stored for offline listening.
        /// </summary>
        /// <returns>Returns a list of all the offline mixes.</returns>
        public IList<Offline.Types.OfflineMixData> FetchOfflineMixesData()
        {
            // The table query is enumerated by ToList inside the read lock.
            var outcome = PerformDatabaseRead(() => SqlConnection.Table<OfflineMixData>().ToList());

            return outcome.Select(x => x.ToExternalType()).ToList();
        }

        /// <summary>
        /// Fetches a list of unique service ids in use for offline mixes and their tracks.
        /// </summary>
        /// <returns>The list of unique ids of service ids in use by offline mixes and tracks.</returns>
        public IList<string> FetchOfflineServiceIdsInUse()
        {
            return PerformDatabaseRead(() =>
            {
                // Get all the service ids in use by offline mixes and their tracks
                var trackServiceIds = SqlConnection.Table<OfflineTrackData>().Select(x => x.ServiceId);
                var mixServiceIds = SqlConnection.Table<OfflineMixData>().Select(x => x.ServiceId);
                // Union removes duplicates. For example, a mix and one of its tracks sharing id
                // "a" give a single "a".
                return trackServiceIds.Union(mixServiceIds).ToList();
            });
        }

        /// <summary>
        /// Fetches all the artist Mixes ordered by most recently created.
        /// </summary>
        /// <param name="numberToFetch">
        /// Optional. Limit the number of Mixes returned.
        /// If not provided, will default to 50.
        /// </param>
        /// <returns>Returns a list of all the Artist Mixes with the specified size.</returns>
        public IList<Mix> FetchRecentArtistMixes(int? numberToFetch = default(int?))
        {
            var outcome = PerformDatabaseRead(() =>
                    SqlConnection.Table<ArtistMix>().OrderByDescending(x => x.Id).Take(numberToFetch ?? 50).ToList());

            return outcome.Select(x => x.ToMix()).ToList();
        }

        /// <summary>
        /// Adds an artist Mix to the database if it isn't already in the database
        /// </summary>
        /// <param name="mix">The Mix.</param>
        public void AddArtistMix(Mix mix)
        {
            // Matching is by Name only, so two mixes with the same name store one row.
            PerformDatabaseWriteAction(() =>
            {
                var result = SqlConnection.Table<ArtistMix>().Any(x => x.Name == mix.Name);

                if (result == false)
                {
                    var artistMix = ArtistMix.ToInternalType(mix);
                    SqlConnection.Insert(artistMix);
                }
            });
        }

        /// <summary>
        /// Fetches the tracks for an offline mix.
        /// </summary>
        /// <param name="mix">The offline Mix.</param>
        /// <returns>Returns the tracks as a List.</returns>
        public IList<Offline.Types.OfflineTrackData> FetchTracksForOfflineMix(Mix mix)
        {
            return PerformDatabaseRead(() =>
            {
                var offlineMix = SqlConnection.Table<OfflineMixData>()
                    .SingleOrDefault(x => x.ServiceId == mix.GetServiceId());

                if (offlineMix != null)
                {
                    // Tracks are ordered by Id, which is their insertion order.
                    var outcome = from OfflineTrackData x in SqlConnection.Table<OfflineTrackData>()
                        where x.OfflineMixId == offlineMix.Id
                        orderby x.Id
                        select x.ToExternalType();
                    return outcome.ToList();
                }
                return new List<Offline.Types.OfflineTrackData>();
            });
        }

        /// <summary>
        /// Fetches the Dynamic Station state given the user and seeds.
        /// </summary>
        /// <param name="user">The id of the user who initiated the session</param>
        /// <param name="seeds">The SeedCollection which made up the station</param>
        /// <param name="shareId">The share ID, if there is one</param>
        /// <returns>The state of this Dynamic Station.</returns>
        public Playlists.Types.PlaySession GetDynamicStation(IUserId user, SeedCollection seeds = null, string shareId = null)
        {
            if (user == null || string.IsNullOrEmpty(user.Id))
            {
                throw new ArgumentException("user is null or does not contain an user ID");
            }

            // The seeds must serialize exactly as they did at creation for the string comparison
            // to match. A null shareId matches only sessions stored with a null shareId.
            var jsonSeed = new JObject();
            if (seeds != null)
            {
                seeds.WriteTo(jsonSeed, true);
            }

            var playSession = PerformDatabaseRead(() =>
                        SqlConnection.Table<PlaySession>()
                            .FirstOrDefault(
                                session =>
                                session.UserId == user.Id && session.ShareId == shareId && session.Seeds == jsonSeed.ToString(Formatting.None)));

            if (playSession == null)
            {
                return null;
            }

            return playSession.ToExternalType();
        }

        /// <summary>
        /// Fetches all created dynamic stations.
        /// </summary>
        /// <param name="maxStations">The upper limit of how many Mixes to return.</param>
        /// <returns>All stations created.</returns>
        public IList<Mix> GetDynamicStations(int maxStations)
        {
            var playSessions = PerformDatabaseRead(() =>
            {
                // Without an ordering, which sessions are returned first is up to SQLite.
                var result = SqlConnection.Table<PlaySession>().Take(maxStations);
                return result.ToList();
            });

            var seedMixes = new List<Mix>();
            if (playSessions != null)
            {
                foreach (var playSession in playSessions)
                {
                    var mix = new Mix
                    {
                        Seeds = SeedCollection.Parse(playSession.Seeds)
                    };

                    // The name is rebuilt from the seed names joined by ", ". For example, seeds
                    // "A" and "B" give "A, B". The stored Name column is not used here.
                    mix.Name = string.Join(", ", mix.Seeds.Select(x => x.Name));

                    seedMixes.Add(mix);
                }
            }

            return seedMixes;
        }

        /// <summary>
        /// Marks an offline mix with the IsComplete flag set to true in the database.
        /// Signalling all songs in the Track request have been downloaded to the filesystem.
        /// </summary>
        /// <param name="mix">Completed mix.</param>
        public void MarkOfflineMixComplete(Mix mix)
        {
            PerformDatabaseWriteAction(() =>
            {
                // A null mix throws inside the transaction, so it is logged and rolled back before
                // it reaches the caller.
                if (mix == null)
                {
                    throw new ArgumentNullException("mix");
                }

                var result = SqlConnection.Table<OfflineMixData>()
                    .SingleOrDefault(x => x.ServiceId == mix.GetServiceId());

                if (result != null)
                {
                    result.IsComplete = true;
                    SqlConnection.Update(result);
                }                
            });
        }

        /// <summary>
        /// Marks an offline track as 'offlined' in the database after it has been written to the file system.
        /// </summary>
        /// <param name="trackId">The track id.</param>
        public void MarkOfflineTrackAsReady(int trackId)
        {
            PerformDatabaseWriteAction(() =>
            {
                var trackToDownload = SqlConnection.Table<OfflineTrackData>().FirstOrDefault(x => x.Id == trackId);
                if (trackToDownload != null)
                {
                    trackToDownload.IsOfflined = true;
                    SqlConnection.Update(trackToDownload);
                }
            });
        }

        /// <summary>
        /// Records that a GarvaTo skip has occured.
        /// </summary>
        public void RecordGarvaToSkip()
        {
            PerformDatabaseWriteAction(() =>
            {
                // The time is stored in UTC to match the UTC comparison in
                // FetchNumberOfSkipsSince.
                SqlConnection.Insert(new SkipEvent { OccurrenceTime = DateTime.UtcNow });
            });
        }

        /// <summary>
        /// Removes the given station from the ArtistMix table
        /// </summary>
        /// <param name="mix">The station to be removed</param>
        public void RemoveCreatedStation(Mix mix)
        {
            PerformDatabaseWriteAction(() =>
            {
                // The lock is re-entrant for the same thread, so this nested read runs inside the
                // enclosing write's lock and transaction without blocking. First throws if no
                // artist mix has a matching name, and the enclosing write then rolls back and
                // rethrows.
                var artistMix = PerformDatabaseRead(() => SqlConnection.Table<ArtistMix>().First(x => x.Name == mix.Name));
                SqlConnection.Delete(artistMix);
            });
        }

        public class DynamicSessionData : IDynamicSessionData
        {
            public SeedCollection Seeds { get; internal set; }
            public string ShareId { get; internal set; }
        }

        /// <summary>
        /// Remove the station which was identified with the session ID
        /// </summary>
        /// <param name="sessionId">The session ID which identifies the station</param>
        /// <returns>
        /// Returns null if no dynamic data found else not null if the station was removed.
        /// caller can then check if station can still be played offline and will have all associated data
        /// </returns>

        public IDynamicSessionData RemoveDynamicStation(string sessionId)
        {
            // Both null and empty values throw ArgumentNullException here.
            if (string.IsNullOrEmpty(sessionId))
            {
                throw new ArgumentNullException("sessionId");
            }

            var playSession = PerformDatabaseRead(() => SqlConnection.Table<PlaySession>().FirstOrDefault(ps => ps.SessionId == sessionId));
            if (playSession != null)
            {
                PerformDatabaseWriteAction(() => SqlConnection.Delete(playSession));

                // The returned data comes from the row read before the delete, so the caller gets
                // the seeds and shareId of the removed station.
                return new DynamicSessionData
                {
                    Seeds = SeedCollection.Parse(playSession.Seeds),
                    ShareId = playSession.ShareId
                };
            }

            return null;
        }

        /// <summary>
        /// Remove the station that is defined by the given seeds. The method will fail silently if there is no
        /// dynamic station corresponding to the seeds.
        /// </summary>
        /// <param name="seeds">The seeds that define the station.</param>
        public void RemoveDynamicStation(SeedCollection seeds)
        {
            // An empty collection throws ArgumentNullException. A null collection fails on Any
            // before reaching this throw.
            if (!seeds.Any())
            {
                throw new ArgumentNullException("seeds");
            }

            var jsonSeed = new JObject();
            seeds.WriteTo(jsonSeed, true);
            var playSession = PerformDatabaseRead(() => SqlConnection.Table<PlaySession>()
                .FirstOrDefault(s => s.Seeds == jsonSeed.ToString(Formatting.None)));

            if (playSession != null)
            {
                PerformDatabaseWriteAction(() => SqlConnection.Delete(playSession));
            }
        }

        /// <summary>
        /// Resets skips.
        /// </summary>
        public void ResetSkips()
        {
            // Every skip event is deleted, so FetchNumberOfSkipsSince returns 0 for any date until
            // a new skip is recorded.
            PerformDatabaseWriteAction(() => SqlConnection.Execute("DELETE FROM SkipEvent"));
        }

        /// <summary>
        /// Resets everything about a OfflineMix to re-download it
        /// </summary>
        /// <param name="mix">The mix that needs to be refreshed</param>
        /// <param name="lastDownloadedDate">The date of the last download of the mix.</param>
        public void UpdateOfflineMixForRefresh(Mix mix, DateTime lastDownloadedDate)
        {
            PerformDatabaseWriteAction(() =>
            {
                var mixData = SqlConnection.Table<OfflineMixData>().SingleOrDefault(x => x.ServiceId == mix.GetServiceId());
                if (mixData != null)
                {
                    // Clearing IsComplete together with deleting the tracks leaves the mix ready
                    // to be downloaded again. Both changes commit or roll back together.
                    mixData.LastDownloadedDate = lastDownloadedDate;
                    mixData.IsComplete = false;
                    SqlConnection.Update(mixData);

                    var songsToRemove = from OfflineTrackData x in SqlConnection.Table<OfflineTrackData>()
                                        where x.OfflineMixId == mixData.Id
                                        select x;
                    foreach (var track in songsToRemove)
                    {
                        SqlConnection.Delete<OfflineTrackData>(track.Id);
                    }
                }
            });
        }

        /// <summary>
        /// Updates the sessionId for an OfflineMix, the SessionId should be set from the server
        /// during the Play action.
        /// </summary>
        /// <param name="mix">The mix to update.</param>
        /// <param name="sessionId">The sessionId for this mix.</param>
        public void UpdateOfflineMixSessionId(Mix mix, string sessionId)
        {
            PerformDatabaseWriteAction(() =>
            {
                // The nested read takes the same re-entrant lock already held by this thread, so
                // the lookup and the update happen under one lock and one transaction.
                var mixData = PerformDatabaseRead(() => SqlConnection.Table<OfflineMixData>().SingleOrDefault(x => x.ServiceId == mix.GetServiceId()));
                if (mixData != null)
                {
                    mixData.SessionId = sessionId;
                    SqlConnection.Update(mixData);
                }
            });
        }

        /// <summary>
        /// Updates the OfflineMix's NextTrackIndex. Ensure to add or remove offline files from the filesystem
        /// to match the index too.
        /// </summary>
        /// <param name="mix">The mix to update.</param>
        /// <param name="index">The new index.</param>
        public void UpdateOfflineMixNextTrackIndex(Mix mix, int index)
        {
            PerformDatabaseWriteAction(() =>
            {
                // The nested read takes the same re-entrant lock already held by this thread, so
                // the lookup and the update happen under one lock and one transaction.
                var mixData = PerformDatabaseRead(() => SqlConnection.Table<OfflineMixData>().SingleOrDefault(x => x.ServiceId == mix.GetServiceId()));
                if (mixData != null)
                {
                    // The index is stored as given, with no range check against the mix's tracks.
                    mixData.NextTrackIndex = index;
                    SqlConnection.Update(mixData);
                }
            });
        }

        /// <summary>
        /// Removes the given OfflineTrackData from the database.
        /// </summary>
        /// <param name="trackId">The track id to remove.</param>
        public void RemoveOfflineTrack(int trackId)
        {
            PerformDatabaseWriteAction(() =>
            {
                // Id is the primary key, so at most one row matches. A missing track is ignored.
                var result = SqlConnection.Table<OfflineTrackData>().FirstOrDefault(x => x.Id == trackId);
                if (result != null)
                {
                    SqlConnection.Delete<OfflineTrackData>(result.Id);
                }
            });
        }

        #endregion
    }
}

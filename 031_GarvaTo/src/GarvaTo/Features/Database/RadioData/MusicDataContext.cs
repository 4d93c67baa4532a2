using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarvaTo.Features.Account;
using GarvaTo.Features.Database.RadioData.Internal.Types;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.RadioData;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Types;
using SQLite.Net;

namespace GarvaTo.Features.Database.RadioData
{
    /// <summary>
    /// Represents the music data
    /// </summary>
    public sealed class MusicDataContext : DataContextBase, IMusicDataContext, IInitialisable
    {
        /// <summary>
        /// An implementation of the IDynamicSessionData for Dynamic Radio
        /// </summary>
        public class DynamicSessionData : IDynamicSessionData
        {
            /// <summary>
            /// The seeds used to create the Dynamic Radio session
            /// </summary>
            public SeedCollection Seeds { get; internal set; }

            /// <summary>
            /// The share ID used to create the Dynamic Radio session
            /// </summary>
            public string ShareId { get; internal set; }
        }

        /// <summary>
        /// The Initialised state of the data context (whether or not it has initialised data)
        /// </summary>
        public bool IsInitialised
        {
            get { return DatabaseInitializer.IsInitialised; }
        }

        /// <summary>
        /// Constructor to create the instance of the MusicDataContext, inheriting the base behaviours of the DataContextBase.
        /// </summary>
        public MusicDataContext(DatabaseInitializerBase databaseInitializer)
            : base(databaseInitializer)
        {
        }

        /// <summary>
        /// Creates a dynamic station
        /// </summary>
        /// <param name="sessionId">The sessionId to use</param>
        /// <param name="user">Id of the user, used to separate play sessions per user</param>
        /// <param name="seeds">The seeding text search terms (if any) used to create the station</param>
        /// <param name="shareId">The share ID if the dynamic radio was launched from a share</param>
        /// <param name="stationName">Name of the dynamic radio station</param>
        public void CreateDynamicStation(string sessionId, IUserId user, SeedCollection seeds, string shareId, string stationName)
        {
            if (String.IsNullOrEmpty(sessionId))
            {
                throw new ArgumentException("sessionId cannot be null or empty.");
            }

            // Check for null user or empty user ID
            if (user is null || String.IsNullOrEmpty(user.Id))
            {
                throw new ArgumentException("user is null or does not contain an user ID");
            }

            PerformDatabaseWriteAction(() =>
                {
                    SQLiteConnection connection = SqlConnection;
                    var session = new PlaySession { SessionId = sessionId, UserId = user.Id, Seeds = seeds?.AsJson(), ShareId = shareId, Name = stationName,ParamHash = seeds?.ParameterHash};
                    connection.Insert(session);
                });
        }

        /// <summary>
        /// Creates the mix for offline mode
        /// </summary>
        /// <param name="mix">The mix representing the offline station</param>
        /// <param name="lastDownloadedDate">Date and time last downloaded for offline play</param>
        /// <returns>The ID of the created offline mix</returns>
        public int CreateOfflineMix(Mix mix, DateTime lastDownloadedDate)
        {
            return PerformDatabaseWriteFunction(() =>
            {
                var offlineMix = new OfflineMixData
                {
                    LastDownloadedDate = lastDownloadedDate,
                    Name = mix.Name,
                    ServiceId = mix.GetServiceId(),
                    IsSeeded = String.IsNullOrEmpty(mix.Id),
                    Thumb = mix.Thumb200Uri != null ? mix.Thumb200Uri.ToString() : null,
                    ParamHash = mix.Seeds?.ParameterHash

                };
                SqlConnection.Insert(offlineMix);
                return offlineMix.Id;
            });
        }
        
        /// <summary>
        /// Adds a record that enables us to perform an offline mix refresh when returning from the lockscreen
        /// </summary>
        /// <param name="downloadId">ID of the download</param>
        /// <param name="mixId">ID of the station</param>
        /// <param name="fileName">Identifier to be passed through to background transfer, generally the mix name</param>
        public void AddOfflineMixDownload(string downloadId, string mixId, string fileName)
        {
            PerformDatabaseWriteAction(() =>
                {
                    // Ensure FileName is unique within the table
                    if (SqlConnection.Table<DownloadManager>().Any(x => x.FileName == fileName && (x.MixId != mixId || x.DownloadId != downloadId)))
                    {
                        throw new ArgumentException("FileName must be unique");
                    }
                    // Inserting a (MixId, DownloadId) pair that already exists is a no-op, so
                    // repeated calls for the same download leave one row.
                    if (SqlConnection.Table<DownloadManager>().Any(x => x.MixId == mixId && x.DownloadId == downloadId) == false)
                    {
                        SqlConnection.Insert(new DownloadManager { MixId = mixId, DownloadId = downloadId, FileName = fileName });
                    }
                });
        }

        /// <summary>
        /// Removes an existing record that enables us to perform an offline mix refresh when returning from the lockscreen
        /// </summary>
        /// <param name="mixId">ID of the station</param>
        public void RemoveOfflineMixDownload(string mixId)
        {
            PerformDatabaseWriteAction(() =>
                {
                    // Remove associated download manager entry
                    var downloadEntries = SqlConnection.Table<DownloadManager>().Where(x => x.MixId == mixId);
                    foreach (var downloadEntry in downloadEntries)
                    {
                        SqlConnection.Delete<DownloadManager>(downloadEntry.Id);
                    }
                });
        }

        /// <summary>
        /// Removes an existing offline mix download
        /// </summary>
        /// <param name="downloadId">Id of download</param>
        public void RemoveOfflineDownload(string downloadId)
        {
            PerformDatabaseWriteAction(() =>
                {
                    //Find and remove associated download manager entry
                    var downloadJob = SqlConnection.Table<DownloadManager>().SingleOrDefault(x => x.DownloadId == downloadId);
                    if (downloadJob != null)
                    {
                        SqlConnection.Delete<DownloadManager>(downloadJob.Id);
                    }
                });
        }

        /// <summary>
        /// Fetches the current offline mix download status so that we can determine if the download has completed
        /// </summary>
        /// <param name="mixId">The mix that is being downloaded</param>
        public IList<GarvaTo.Features.Offline.Types.DownloadManager> FetchOfflineMixDownload(string mixId)
        {
            // The query is materialised with ToList inside the read lock, so mapping works on
            // loaded rows rather than a live table query.
            IEnumerable<DownloadManager> downloadManagers = PerformDatabaseRead(() => SqlConnection.Table<DownloadManager>().Where(x => x.MixId == mixId).ToList());

            return downloadManagers.Select(x => x.ToExternalType()).ToList();
        }

        /// <summary>
        /// Creates a track associated with an offline radio station
        /// </summary>
        /// <param name="mix">The mix representing the offline station</param>
        /// <param name="track">The track to be associated with the offline station</param>
        /// <returns>The ID of the created track, or 0 if the offline station was not found</returns>
        public int CreateTrackForOfflineStation(Mix mix, GarvaTo.Features.Playlists.Types.IPlaylistItem track)
        {
            return PerformDatabaseWriteFunction(() =>
                {
                    if (mix == null)
                    {
                        throw new ArgumentNullException("mix");
                    }
                    if (track == null)
                    {
                        throw new ArgumentNullException("track");
                    }
                    // Tracks are linked by the mix's local Id, found through its service ID; if no
                    // offline mix exists yet, nothing is inserted and 0 is returned.
                    var offlineMixData = SqlConnection.Table<OfflineMixData>().SingleOrDefault(x => x.ServiceId == mix.GetServiceId());
                    if (offlineMixData != null)
                    {
                        var offlinedTrack = new OfflineTrackData
                        {
                            ArtistName = track.ArtistName,
                            ArtistId = track.ArtistId,
                            OfflineMixId = offlineMixData.Id,
                            ServiceId = track.StoreId,
                            TrackName = track.Name,
                            IsOfflined = false,
                            Quality = track.Quality
                        };
                        SqlConnection.Insert(offlinedTrack);
                        return offlinedTrack.Id;
                    }
                    return 0;
                }, () =>
                    {
                        // The fallback runs only when the write throws; a failure is treated as
                        // possibly caused by duplicate rows for one service ID, which make
                        // SingleOrDefault throw.
                        Logger.Error(this, "Mix name: {0}", mix.Name);
                        // Retrying is only done after the duplicates are removed, so the retry can
                        // no longer hit the same duplicate failure; with one or no rows it returns
                        // 0 instead.
                        if (IsDuplicateMix(mix))
                        {
                            // DeleteOfflineMix removes only the first matching mix and its tracks,
                            // so each retry removes one duplicate until at most one remains.
                            DeleteOfflineMix(mix);
                            // The retry re-enters through the normal write path; the created track
                            // attaches to the remaining mix row, if any.
                            return CreateTrackForOfflineStation(mix, track);
                        }
                        return 0;
                    });
        }

        private bool IsDuplicateMix(Mix mix)
        {
            // More than one row with the same service ID counts as a duplicate; exactly one row is
            // the expected state.
            return FetchOfflineMixesData(mix).Count > 1;
        }

        /// <summary>
        /// Deletes an offline mix and all associated tracks
        /// </summary>
        /// <param name="mix">The mix to be deleted</param>
        public void DeleteOfflineMix(Mix mix)
        {
            PerformDatabaseWriteAction(() =>
                {
                    var stationId = mix.GetServiceId();
                    var offlineMix = SqlConnection.Table<OfflineMixData>().FirstOrDefault(x => x.ServiceId == stationId);

                    if (offlineMix != null)
                    {
                        // Tracks are deleted before their mix so no track is left pointing at a
                        // removed mix Id.
                        var offlineTrackData = SqlConnection.Table<OfflineTrackData>().Where(x => x.OfflineMixId == offlineMix.Id);

                        foreach (var offlineTrack in offlineTrackData)
                        {
                            // Remove associated tracks
                            SqlConnection.Delete<OfflineTrackData>(offlineTrack.Id);
                        }
                        SqlConnection.Delete<OfflineMixData>(offlineMix.Id);
                    }
                });
        }

        /// <summary>
        /// Fetches the number of skips since a specific date and time
        /// </summary>
        /// <param name="dateTime">DateTime to fetch data from</param>
        /// <returns>An int representing the number of skips</returns>
        public int FetchNumberOfSkipsSince(DateTime dateTime)
        {
            return PerformDatabaseRead(() =>
                {
                    // Skips are stored in UTC by RecordGarvaToSkip, so the cut-off is converted
                    // to UTC before comparing; the comparison is strict, so a skip exactly at the
                    // cut-off is not counted.
                    return SqlConnection.ExecuteScalar<int>("SELECT count(*) FROM SkipEvent WHERE OccurrenceTime > ?", dateTime.ToUniversalTime());
                });
        }

        /// <summary>
        /// Fetches the details of a specific offline mix 
        /// </summary>
        /// <param name="mix">The offline station</param>
        /// <returns>The details of the offline station, or null if it is not available offline</returns>
        public GarvaTo.Features.Offline.Types.OfflineMixData FetchOfflineMixData(Mix mix)
        {
            // The service id is worked out before the query: a method call inside it would be sent to SQLite as a function.
            var serviceId = mix.GetServiceId();
            var offlineMixData = PerformDatabaseRead(() => SqlConnection.Table<OfflineMixData>().FirstOrDefault(x => x.ServiceId == serviceId));

            if (offlineMixData != null)
            {
                return offlineMixData.ToExternalType();
            }

            return null;
        }

        private IList<GarvaTo.Features.Offline.Types.OfflineMixData> FetchOfflineMixesData(Mix mix)
        {
            var serviceId = mix.GetServiceId();
            var offlineMixesData = PerformDatabaseRead(() => SqlConnection.Table<OfflineMixData>().Where(x => x.ServiceId == serviceId)).ToList();

            return offlineMixesData.Select(x => x.ToExternalType()).ToList();
        }

        /// <summary>
        /// Fetches all the offline mixes data
        /// </summary>
        /// <returns>A list of all offline stations currently available offline</returns>
        public IList<GarvaTo.Features.Offline.Types.OfflineMixData> FetchOfflineMixesData()
        {
            var offlineMixesData =
                PerformDatabaseRead(() => SqlConnection.Table<OfflineMixData>().ToList());

            return offlineMixesData.Select(x => x.ToExternalType()).ToList();
        }

        /// <summary>
        /// Gets a list of the service ids of all offline mixes and tracks currently in the database
        /// </summary>
        /// <returns>The service ids of all offline mixes and tracks</returns>
        public IList<string> FetchOfflineServiceIdsInUse()
        {
            return PerformDatabaseRead(
                        () =>
                        {
                            var trackServiceIds = SqlConnection.Table<OfflineTrackData>().Select(x => x.ServiceId);
                            var mixServiceIds = SqlConnection.Table<OfflineMixData>().Select(x => x.ServiceId);

                            // Union removes repeats, so a service ID used by several tracks, or by
                            // both a track and a mix, appears once.
                            return trackServiceIds.Union(mixServiceIds).ToList();
                        });
        }

        /// <summary>
        /// Fetch recent artist mixes
        /// </summary>
        public IList<Mix> FetchRecentArtistMixes(int? numberToFetch = null)
        {
            var rawArtistMixes = PerformDatabaseRead(() =>
                {
                    // Newest first: a higher Id means a later insert.
                    var artistMixes = from am in SqlConnection.Table<ArtistMix>()
                        orderby am.Id descending
                        select am;
                    // With no count given, at most 50 mixes are returned.
                    return artistMixes.Take(numberToFetch.GetValueOrDefault(50)).ToList();
                });

            return rawArtistMixes.Select(x => x.ToMix()).ToList();
        }

        /// <summary>
        /// Add an artist mix to the database
        /// </summary>
        /// <param name="mix">The mix to add to the database</param>
        public void AddArtistMix(Mix mix)
        {
            // Mixes are keyed by name; adding a name that already exists is ignored. This check
            // runs inside the write action, together with the insert.
            PerformDatabaseWriteAction(() =>
                {
                    if (SqlConnection.Table<ArtistMix>().Any(x => x.Name == mix.Name) == false)
                    {
                        // Add the artist mix data
                        SqlConnection.Insert(ArtistMix.ToInternalType(mix));
                    }
                });
        }

        /// <summary>
        /// Update an artist station in the database with the mix artwork
        /// </summary>
        /// <param name="mix">The mix to update</param>
        public void UpdateArtistMixArtwork(Mix mix)
        {
            PerformDatabaseWriteAction(() =>
            {
                var artistMix = SqlConnection.Table<ArtistMix>().FirstOrDefault(x => x.Name == mix.Name);
                // Only the two thumbnail fields are copied from the new record; other stored
                // fields are kept.
                var updatedRecord = ArtistMix.ToInternalType(mix);
                if (artistMix != null)
                {
                    artistMix.Thumb200Uri = updatedRecord.Thumb200Uri;
                    artistMix.Thumb320Uri = updatedRecord.Thumb320Uri;
                    SqlConnection.Update(artistMix);
                }
            });
        }

        /// <summary>
        /// Fetches the tracks associated with an offline mix
        /// </summary>
        /// <param name="mix">The mix</param>
        /// <returns>The tracks of the offline mix</returns>
        public IList<GarvaTo.Features.Offline.Types.OfflineTrackData> FetchTracksForOfflineMix(Mix mix)
        {
            return PerformDatabaseRead(
                () =>
                {
                    var offlineMix = SqlConnection.Table<OfflineMixData>().SingleOrDefault(x => x.ServiceId == mix.GetServiceId());

                    return offlineMix != null
                        ? (from track in SqlConnection.Table<OfflineTrackData>() where track.OfflineMixId == offlineMix.Id orderby track.Id select track).ToList()
                                .Select(x => x.ToExternalType()).ToList()
                        : new List<GarvaTo.Features.Offline.Types.OfflineTrackData>();
                },
                () =>
                {
                    // Same duplicate recovery as the writers: SingleOrDefault throws when several
                    // mixes share a service ID, so one is deleted and the read is repeated.
                    Logger.Error(this, "Mix name: {0}", mix.Name);
                    if (IsDuplicateMix(mix))
                    {
                        DeleteOfflineMix(mix);
                        return FetchTracksForOfflineMix(mix);
                    }
                    // Read failures not caused by duplicates yield an empty list rather than an
                    // exception.
                    return new List<GarvaTo.Features.Offline.Types.OfflineTrackData>();
                });
        }

        /// <summary>
        /// Gets the existing dynamic radio station from the database
        /// </summary>
        /// <param name="user">Id of the user, used to separate play sessions per user</param>
        /// <param name="seeds">The seeding text search term (if any) used to create the station</param>
        /// <param name="shareId">The share ID if the dynamic radio was launched from a share</param>
        public GarvaTo.Features.Playlists.Types.PlaySession GetDynamicStation(IUserId user, SeedCollection seeds = null, string shareId = null)
        {
            // Check for null user or empty user ID
            if (user is null || String.IsNullOrEmpty(user.Id))
            {
                throw new ArgumentException("user is null or does not contain an user ID");
            }

            string seedJson = seeds?.AsJson();
            string paramHash = seeds?.ParameterHash ?? String.Empty;
            var playSession = PerformDatabaseRead(() => SqlConnection.Table<PlaySession>().FirstOrDefault(
                                                            session => session.UserId == user.Id && session.ShareId == shareId &&
                                                                       (session.ParamHash == paramHash
                                                                        || session.Seeds == seedJson)));
            if (playSession == null)
            {
                return null;
            }

            return playSession.ToExternalType();
        }

        /// <summary>
        /// Gets a list of the last <paramref name="maxStations"/> number of created dynamic radio stations from the database
        /// </summary>
        /// <param name="maxStations">The maximum amount of Mixes to return</param>
        /// <returns>An <see cref="IList{Mix}"/> of created dynamic radio stations</returns>
        public IList<Mix> GetDynamicStations(int maxStations)
        {
            // Takes the most recently inserted rows first, capped at maxStations.
            var sessions = PerformDatabaseRead(() => SqlConnection.Query<PlaySession>("SELECT * FROM PlaySession ORDER BY rowid DESC LIMIT ?", maxStations));
            IList<Mix> mixes = new List<Mix>();
            if (sessions != null)
            {
                foreach (var playSession in sessions)
                {
                    // Each session becomes a mix whose name joins the seed names, e.g. seeds "A"
                    // and "B" give "A, B".
                    var mix = new Mix { Seeds = SeedCollection.Parse(playSession.Seeds) };
                    mix.Name = string.Join(", ", mix.Seeds.Select(x => x.Name));
                    mix.Seeds.ParameterHash = playSession?.ParamHash;
                    mixes.Add(mix);
                }
            }
            return mixes;
        }

        /// <summary>
        /// Marks an offline station as completely downloaded
        /// </summary>
        /// <param name="mix">The mix representing the offline station</param>
        public void MarkOfflineMixComplete(Mix mix)
        {
            PerformDatabaseWriteAction(() =>
                {
                    if (mix == null)
                    {
                        throw new ArgumentNullException("mix");
                    }
                    // Mark the station as completely downloaded
                    var offlineMixData = SqlConnection.Table<OfflineMixData>().SingleOrDefault(x => x.ServiceId == mix.GetServiceId());
                    if (offlineMixData != null)
                    {
                        offlineMixData.IsComplete = true;
                        SqlConnection.Update(offlineMixData);
                    }
                },() =>
                    {
                        // When duplicates caused the failure, one copy is removed and the
                        // completion flag is set again on what remains.
                        Logger.Error(this, "Mix name: {0}", mix.Name);
                        if (IsDuplicateMix(mix))
                        {
                            DeleteOfflineMix(mix);
                            MarkOfflineMixComplete(mix);
                        }
                    });
        }

        /// <summary>
        /// Marks an offline track as downloaded to implicate it is ready to play
        /// </summary>
        public void MarkOfflineTrackAsReady(int trackId)
        {
            PerformDatabaseWriteAction(() =>
            {
                // Mark the track as downloaded
                var offlineTrackData = SqlConnection.Table<OfflineTrackData>().FirstOrDefault(x => x.Id == trackId);
                if (offlineTrackData != null)
                {
                    offlineTrackData.IsOfflined = true;
                    SqlConnection.Update(offlineTrackData);
                }
            });
        }

        /// <summary>
        /// Records a skip by inserting the skip time in the database
        /// </summary>
        public void RecordGarvaToSkip()
        {
            PerformDatabaseWriteAction(
                () =>
                {
                    var s = new SkipEvent
                    {
                        // Use current UTC time
                        OccurrenceTime = DateTime.UtcNow
                    };

                    // Write skip
                    SqlConnection.Insert(s);
                });
        }

        /// <summary>
        /// Remove a created dynamic station
        /// </summary>
        public void RemoveCreatedStation(Mix mix)
        {
            PerformDatabaseWriteAction(() =>
            {
                var entry = PerformDatabaseRead(
                () => SqlConnection.Table<ArtistMix>().First(am => am.Name == mix.Name));
                SqlConnection.Delete(entry);
            });
        }

        /// <summary>
        /// Removes an existing saved dynamic station
        /// </summary>
        /// <param name="sessionId">The session id used to find and remove an existing dynamic station</param>
        public IDynamicSessionData RemoveDynamicStation(string sessionId)
        {
            if (string.IsNullOrEmpty(sessionId))
            {
                throw new ArgumentNullException("sessionId");
            }

            var playSession = PerformDatabaseRead(
                () => SqlConnection.Table<PlaySession>().FirstOrDefault(ps => ps.SessionId == sessionId));

            if (playSession != null)
            {
                PerformDatabaseWriteAction(() => SqlConnection.Delete(playSession));
                // The removed session's seeds and share ID are returned so the caller can still
                // use them after the row is gone.
                return new DynamicSessionData { Seeds = SeedCollection.Parse(playSession.Seeds), ShareId = playSession.ShareId };
            }

            return null;
        }

        /// <summary>
        /// Removes the dynamic stations matching given seeds
        /// </summary>
        /// <param name="seeds">Seeds of the dynamic stations to remove</param>
        public void RemoveDynamicStation(SeedCollection seeds)
        {
            if (!seeds.AnySafe())
            {
                throw new ArgumentNullException("seeds");
            }

            string  seedJson = seeds.AsJson();
            var playSession = PerformDatabaseRead(() => SqlConnection.Table<PlaySession>().FirstOrDefault(
                                                            s => (s.ParamHash ?? string.Empty) == seeds.ParameterHash || s.Seeds == seedJson));

            if (playSession != null)
            {
                PerformDatabaseWriteAction(() => SqlConnection.Delete(playSession));
            }
        }

        /// <summary>
        /// Resets the saved skips
        /// </summary>
        public void ResetSkips()
        {
            PerformDatabaseWriteAction(
                () =>
                {
                    // Delete the skips
                    SqlConnection.Execute("DELETE FROM SkipEvent");
                });
        }

        /// <summary>
        /// Update an existing offline station to refresh the stored content
        /// </summary>
        /// <param name="mix">The mix representing the offline station to be updated</param>
        public void UpdateOfflineMixForRefresh(Mix mix, DateTime lastDownloadedDate)
        {
            PerformDatabaseWriteAction
            (
                () =>
                {
                    var mixData = SqlConnection.Table<OfflineMixData>().SingleOrDefault(x => x.ServiceId == mix.GetServiceId());
                    if (mixData != null)
                    {
                        mixData.LastDownloadedDate = lastDownloadedDate;
                        // The mix is marked incomplete and its tracks cleared so a fresh download
                        // can refill it; MarkOfflineMixComplete sets it complete again.
                        mixData.IsComplete = false;
                        SqlConnection.Update(mixData);
                        var trackData = SqlConnection.Table<OfflineTrackData>().Where(x => x.OfflineMixId == mixData.Id);
                        // Remove existing track data so we can create new offline data on update success.
                        foreach (var track in trackData)
                        {
                            // Remove associated tracks
                            SqlConnection.Delete<OfflineTrackData>(track.Id);
                        }
                    }
                },
                () =>
                    {
                        // Duplicate recovery for the refresh: remove one copy and repeat, so the
                        // refreshed mix is the one left.
                        Logger.Error(this, "Mix name: {0}", mix.Name);
                        if (IsDuplicateMix(mix))
                        {
                            DeleteOfflineMix(mix);
                            UpdateOfflineMixForRefresh(mix, lastDownloadedDate);
                        }
                    });
        }

        /// <summary>
        /// Updates the offline mix with the sessionId relating to the download
        /// </summary>
        /// <param name="mix">The mix representing the offline station to be updated</param>
        /// <param name="sessionId">The session ID assigned by the mediaservices session</param>
        public void UpdateOfflineMixSessionId(Mix mix, string sessionId)
        {
            PerformDatabaseWriteAction(
                () =>
                {
                    var mixData = PerformDatabaseRead(
                                    () => SqlConnection.Table<OfflineMixData>().SingleOrDefault(x => x.ServiceId == mix.GetServiceId()));
                    if (mixData != null)
                    {
                        mixData.SessionId = sessionId;
                        SqlConnection.Update(mixData);
                    }
                },
                () =>
                {
                    // Duplicate recovery: remove one copy of the mix and store the session ID on
                    // the remaining row.
                    Logger.Error(this, "Mix name: {0}", mix.Name);
                    if (IsDuplicateMix(mix))
                    {
                        DeleteOfflineMix(mix);
                        UpdateOfflineMixSessionId(mix, sessionId);
                    }
                });
        }

        /// <summary>
        /// Updates the offline mix with the artwork URI of the mix
        /// </summary>
        /// <param name="mix">The mix representing the offline station to be updated</param>
        public void UpdateOfflineMixArtwork(Mix mix, string artworkUri)
        {
            PerformDatabaseWriteAction(
               () =>
               {
                   var mixData =PerformDatabaseRead(
                                    () => SqlConnection.Table<OfflineMixData>().SingleOrDefault(x => x.ServiceId == mix.GetServiceId()));
                   if (mixData != null)
                   {
                       mixData.Thumb = artworkUri;
                       SqlConnection.Update(mixData);
                   }
               },
               () =>
               {
                   // Duplicate recovery: remove one copy of the mix and store the artwork on the
                   // remaining row.
                   Logger.Error(this, "Mix name: {0}", mix.Name);
                   if (IsDuplicateMix(mix))
                   {
                       DeleteOfflineMix(mix);
                       UpdateOfflineMixArtwork(mix, artworkUri);
                   }
               });
        }

        /// <summary>
        /// Updates the offline mix with the index used to determine the current track to play
        /// </summary>
        /// <param name="mix">The mix representing the offline station to be updated</param>
        /// <param name="index">The next track index for the offline station</param>
        public void UpdateOfflineMixNextTrackIndex(Mix mix, int index)
        {
            PerformDatabaseWriteAction(
                () =>
                {
                    var mixData = PerformDatabaseRead(() =>
                        SqlConnection.Table<OfflineMixData>().SingleOrDefault(x => x.ServiceId == mix.GetServiceId()));
                    if (mixData != null)
                    {
                        mixData.NextTrackIndex = index;
                        SqlConnection.Update(mixData);
                    }
                },
                () =>
                {
                    // Duplicate recovery: remove one copy of the mix and store the track index on
                    // the remaining row.
                    Logger.Error(this, "Mix name: {0}", mix.Name);
                    if (IsDuplicateMix(mix))
                    {
                        DeleteOfflineMix(mix);
                        UpdateOfflineMixNextTrackIndex(mix, index);
                    }
                });
        }

        /// <summary>
        /// Removes an existing track from offline mode
        /// </summary>
        /// <param name="trackId">The track to be removed</param>
        public void RemoveOfflineTrack(int trackId)
        {
            PerformDatabaseWriteAction(
                () =>
                {
                    var offlineTrackData = SqlConnection.Table<OfflineTrackData>().FirstOrDefault(x => x.Id == trackId);
                    if (offlineTrackData != null)
                    {
                        // Remove associated tracks
                        SqlConnection.Delete<OfflineTrackData>(offlineTrackData.Id);
                    }
                });
        }

        private bool IsArtistSeed(PlaySession playSession)
        {
            bool result = false;

            var seeds = SeedCollection.Parse(playSession.Seeds);

            var artistSeeds = seeds.Where(seed => seed.Type == SeedType.Artist);
            // A session counts as an artist session when at least one of its seeds is an artist
            // seed, even if other seeds are mixed in.
            if (artistSeeds.Any())
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Remove all the artist mix sessions in the database
        /// </summary>
        public void RemoveArtistMixSessions()
        {
            var playSessions = PerformDatabaseRead(
                  () => SqlConnection.Table<PlaySession>().Where(IsArtistSeed).ToList());
            PerformDatabaseWriteAction(() =>
                {
                    foreach (var playSession in playSessions)
                    {
                        // Deletion is by SessionId, the key used to remove each play session row.
                        SqlConnection.Delete<PlaySession>(playSession.SessionId);
                    }
                });
        }

        public async Task<bool> InitialiseAsync()
        {
            // Initialisation is delegated to the database initializer; IsInitialised reads the
            // same initializer's state.
            await DatabaseInitializer.InitialiseAsync();
            // Always returns true once the initializer completes; a failure surfaces as an
            // exception instead.
            return true;
        }
    }
}

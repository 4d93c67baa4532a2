/*
 * Stores and queries radio stations, their request data, tracks, play sessions, usage records,
 * skip and audio settings, recently played tracks and queued mix and product events through a LINQ
 * to SQL data context held by the base class. Every public method takes the context's lock with
 * BeginLock for the whole of its work, so reads and writes on the shared context do not overlap.
 * Most queries are lambdas built once in the constructor and invoked with the current context.
 * Writes queue inserts or deletes and then submit, either directly or through the base
 * SubmitChanges helper with a refresh mode. Several Update overloads only submit, so they persist
 * edits that callers have made to entities this same context already tracks.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using Nokia.Music.Types;
using Nokia.Media.AudioAgent.Core.Data.Interfaces;
using Nokia.Media.AudioAgent.Core.Data.Types;
using Nokia.Media.AudioAgent.Core.Models.Logging;

namespace Nokia.Media.AudioAgent.Core.Data
{
    /// <summary>
    /// Each query field takes the data context as its first argument, so one delegate works with
    /// whatever context the base class currently holds.
    /// </summary>
    public sealed class RadioDataRepository : RadioDataRepositoryBase, IRadioDataRepository
    {
        /// <summary>
        /// Matches recently played rows by name and artist, and also by id unless the id argument
        /// is null.
        /// </summary>
        private readonly Func<RadioDataContext, string, string, string, IQueryable<RecentlyPlayedTrackData>> _fetchTrack;
        /// <summary>
        /// Returns the row just past the newest count rows. First() throws
        /// InvalidOperationException when there are count or fewer rows.
        /// </summary>
        private readonly Func<RadioDataContext, int, RecentlyPlayedTrackData> _firstRedundantTrack;
        /// <summary>
        /// Runs a database filter on type and playback mode, then compares each candidate station's
        /// artist names in memory.
        /// </summary>
        private readonly Func<RadioDataContext, IEnumerable<string>, RadioPlaybackMode, bool> _queryArtistRadioExists;
        private readonly Func<RadioDataContext, string, ArtistRadioRequestData> _queryArtistRadioRequestData;
        private readonly Func<RadioDataContext, string, IGarvaToRequestData> _queryIGarvaToRequestData;
        private readonly Func<RadioDataContext, string, IPlayMeRequestData> _queryIPlayMeRequestData;
        private readonly Func<RadioDataContext, string, RadioInitialisationStatus> _queryInitialisationStatus;
        /// <summary>
        /// Resolves the track at a station's current PlayIndex for a station listed as active.
        /// </summary>
        private readonly Func<RadioDataContext, IRadioTrackData> _queryLastPlayedRadioTrack;
        private readonly Func<RadioDataContext, string, RadioUsageData> _queryLastRadioUsageDataByStation;
        private readonly Func<RadioDataContext, string, RadioPlaybackMode, RadioStationData> _queryGarvaToStationByRequestParams;
        private readonly Func<RadioDataContext, string, IQueryable<IGarvaToRequestData>> _queryGarvaToStationByStationId;
        private readonly Func<RadioDataContext, string, bool> _queryMvhNewListUpdated;
        private readonly Func<RadioDataContext, string, RadioPlaybackMode, RadioStationData> _queryPlayMeRadioStationByRequestParams;
        private readonly Func<RadioDataContext, string, PlaySessionData> _queryPlaySessionData;
        private readonly Func<RadioDataContext, string, string, PlaySessionData> _queryPlaySessionDataWithUserIdAndSeeds;

        private readonly Func<RadioDataContext, string, string, IEnumerable<PlaySessionData>>
            _queryAllPlaySessionDataWithUserIdAndSeeds;

        private readonly Func<RadioDataContext, string, PreviewRadioRequestData> _queryPreviewRadioRequestData;
        private readonly Func<RadioDataContext, string, RadioPlaybackMode, RadioStationData> _queryPreviewRadioStationByRequestParams;
        /// <summary>
        /// Recently played rows that have an empty RadioInstanceId, optionally leaving out one
        /// track by id.
        /// </summary>
        private readonly Func<RadioDataContext, int, IRecentlyPlayedTrackData, IQueryable<RecentlyPlayedTrackData>> _queryRecentlyPlayedLocalAlbums;
        private readonly Func<RadioDataContext, int, IQueryable<RecentlyPlayedTrackData>> _queryRecentlyPlayedTracks;

        /// <summary>
        /// Opens the radio database through the factory and prepares the station, request, session and recently
        /// played queries.
        /// </summary>
        public RadioDataRepository(IRadioDataContextFactory radioDataContextFactory)
            : base(radioDataContextFactory)
        {
            // A null id disables only the id test. DeleteRecentSong relies on this to delete every
            // row with the given name and artist.
            _fetchTrack = (db, id, name, artist) => db.RecentlyPlayedTracks
                .Where(t => (id == null || t.Id == id) && t.Name == name && t.ArtistName == artist);
            // Example: with 203 rows and count 200, Skip leaves the 201st newest row, which this
            // returns.
            _firstRedundantTrack = (db, count) => db.RecentlyPlayedTracks
                .OrderByDescending(t => t.LastPlayedDate)
                .Skip(count)
                .First();
            // AsEnumerable moves the artist comparison to the client. Each candidate station then
            // issues its own query for its ArtistData names.
            _queryArtistRadioExists = (db, artists, playbackMode) => db.RadioStations
                .Where(s => s.RadioType == RadioProviderType.Artist && s.PlaybackMode == playbackMode)
                .AsEnumerable()
                .Any(s => SameArtists(db.ArtistData.Where(a => a.RadioInstanceId == s.RadioInstanceId).Select(a => a.ArtistName), artists));
            _queryArtistRadioRequestData = (db, radioInstanceId) => db.RequestData.OfType<ArtistRadioRequestData>()
                .FirstOrDefault(r => r.RadioInstanceId == radioInstanceId);
            _queryIGarvaToRequestData = (db, radioInstanceId) => db.RequestData.OfType<GarvaToRequestData>()
                .FirstOrDefault(r => r.RadioInstanceId == radioInstanceId);
            _queryIPlayMeRequestData = (db, radioInstanceId) => db.RequestData.OfType<PlayMeRadioRequestData>()
                .FirstOrDefault(r => r.RadioInstanceId == radioInstanceId);
            _queryInitialisationStatus = (db, radioInstanceId) => db.RadioStations
                .Where(s => s.RadioInstanceId == radioInstanceId)
                .Select(s => s.InitialisationStatus)
                .FirstOrDefault();
            // The first join keeps stations named in ActiveRadioStation. The second picks the
            // track whose RadioInstanceId and PlayIndex match that station. The result is null
            // when nothing is active or no track sits at that index.
            _queryLastPlayedRadioTrack = db => db.ActiveRadioStation
                .Join(db.RadioStations, a => a.RadioInstanceId, s => s.RadioInstanceId, (a, s) => s)
                .Join(db.Tracks, s => new { s.RadioInstanceId, s.PlayIndex }, t => new { t.RadioInstanceId, t.PlayIndex }, (s, t) => t)
                .FirstOrDefault();
            // The highest Id for the seed counts as the latest usage. The result is null when the
            // seed has no usage rows.
            _queryLastRadioUsageDataByStation = (db, radioStation) => db.Usage
                .Where(u => u.Seed == radioStation)
                .OrderByDescending(u => u.Id)
                .FirstOrDefault();
            // Finds a Mix station in the given mode whose GarvaTo request data carries the API
            // station id. The join returns the station side.
            _queryGarvaToStationByRequestParams = (db, radioStationApiId, playbackMode) => db.RadioStations
                .Where(s => s.RadioType == RadioProviderType.Mix && s.PlaybackMode == playbackMode)
                .Join(db.RequestData.OfType<GarvaToRequestData>().Where(r => r.RadioStationApiId == radioStationApiId),
                    s => s.RadioInstanceId, r => r.RadioInstanceId, (s, r) => s)
                .FirstOrDefault();
            _queryGarvaToStationByStationId = (db, radioStationApiId) => db.RequestData.OfType<GarvaToRequestData>()
                .Where(r => r.RadioStationApiId == radioStationApiId)
                .Cast<IGarvaToRequestData>();
            // Returns false through FirstOrDefault when no station has the id.
            _queryMvhNewListUpdated = (db, radioInstanceId) => db.RadioStations
                .Where(s => s.RadioInstanceId == radioInstanceId)
                .Select(s => s.MvhNewListUpdated)
                .FirstOrDefault();
            _queryPlayMeRadioStationByRequestParams = (db, radioStationId, playbackMode) => db.RadioStations
                .FirstOrDefault(s => s.RadioInstanceId == radioStationId && s.RadioType == RadioProviderType.PlayMe && s.PlaybackMode == playbackMode);
            _queryPlaySessionData = (db, sessionId) => db.PlaySessions.FirstOrDefault(p => p.SessionId == sessionId);
            _queryPlaySessionDataWithUserIdAndSeeds = (db, userId, seeds) => db.PlaySessions
                .FirstOrDefault(p => p.UserId == userId && p.Seeds == seeds);
            _queryAllPlaySessionDataWithUserIdAndSeeds = (db, userId, seeds) => db.PlaySessions
                .Where(p => p.UserId == userId && p.Seeds == seeds);
            _queryPreviewRadioRequestData = (db, radioInstanceId) => db.RequestData.OfType<PreviewRadioRequestData>()
                .FirstOrDefault(r => r.RadioInstanceId == radioInstanceId);
            // Like the Mix lookup, but it matches Preview stations through the EntityId stored in
            // their preview request data.
            _queryPreviewRadioStationByRequestParams = (db, entityId, playbackMode) => db.RadioStations
                .Where(s => s.RadioType == RadioProviderType.Preview && s.PlaybackMode == playbackMode)
                .Join(db.RequestData.OfType<PreviewRadioRequestData>().Where(r => r.EntityId == entityId),
                    s => s.RadioInstanceId, r => r.RadioInstanceId, (s, r) => s)
                .FirstOrDefault();
            // With a null trackToExclude the id test is skipped. The results are ordered newest
            // first and capped at count.
            _queryRecentlyPlayedLocalAlbums = (db, count, trackToExclude) => db.RecentlyPlayedTracks
                .Where(t => t.RadioInstanceId == string.Empty && (trackToExclude == null || t.Id != trackToExclude.Id))
                .OrderByDescending(t => t.LastPlayedDate)
                .Take(count);
            _queryRecentlyPlayedTracks = (db, count) => db.RecentlyPlayedTracks
                .OrderByDescending(t => t.LastPlayedDate)
                .Take(count);
        }

        /// <summary>
        /// Whether a station's artists are the given ones (any order, names compared as the user typed them).
        /// </summary>
        private static bool SameArtists(IEnumerable<string> stationArtists, IEnumerable<string> artists)
        {
            // The set uses OrdinalIgnoreCase, and SetEquals compares through that comparer. So
            // "Adele" matches "adele", order does not matter, and repeated names count once.
            var stored = new HashSet<string>(stationArtists, StringComparer.OrdinalIgnoreCase);
            // A station with no stored artists never matches, even when the requested list is
            // empty too.
            return stored.Count > 0 && stored.SetEquals(artists);
        }

        public void Add(IRadioTrackData track)
        {
            // Only the concrete RadioTrackData can be inserted. Any other implementation, or null,
            // is ignored without an error.
            var radioTrackData = track as RadioTrackData;

            if (radioTrackData == null)
            {
                return;
            }

            using (Context.BeginLock())
            {
                Context.Tracks.InsertOnSubmit(radioTrackData);
                SubmitChanges(Context);
            }
        }

        public void Add(IEnumerable<IRadioTrackData> tracks)
        {
            using (Context.BeginLock())
            {
                // The Cast throws InvalidCastException at submit preparation if any element is not
                // a RadioTrackData.
                Context.Tracks.InsertAllOnSubmit(tracks.Cast<RadioTrackData>());
                SubmitChanges(Context);
            }
        }

        public bool ArtistRadioStationExists(IEnumerable<string> artists, RadioPlaybackMode playbackMode)
        {
            using (Context.BeginLock())
            {
                // ToList snapshots the caller's sequence, because SameArtists enumerates it once
                // per candidate station.
                return _queryArtistRadioExists.Invoke(Context, artists.ToList(),
                    playbackMode);
            }
        }

        public void CompleteRadioUsages()
        {
            using (Context.BeginLock())
            {
                // A null Completed is treated the same as false, so rows that were never marked
                // are closed here as well.
                var usageData = Context.Usage.Where(y => y.Completed == null || y.Completed == false);
                foreach (var data in usageData)
                {
                    data.Completed = true;
                }   
                SubmitChanges(Context);
            }  
        }

        public void DeletePlaySession(IPlaySession playSession)
        {
            // Sessions of another concrete type, or null, are ignored.
            var playSessionData = playSession as PlaySessionData;

            if (playSessionData == null)
            {
                return;
            }

            using (Context.BeginLock())
            {
                Context.PlaySessions.DeleteOnSubmit(playSessionData);
                SubmitChanges(Context);
            }
        }

        /// <summary>
        /// Removes a station's rows in stages: tracks, then request data (with artist rows for
        /// artist radio), then the station itself. Each stage is submitted before the next one
        /// starts.
        /// </summary>
        public void DeleteRadioStation(string radioInstanceId)
        {
            using (Context.BeginLock())
            {
                // Delete tracks
                var radioTracks = QueryTracks.Invoke(Context, radioInstanceId);

                if (radioTracks != null)
                {
                    Context.Tracks.DeleteAllOnSubmit(radioTracks);
                    SubmitChanges(Context, RefreshMode.KeepCurrentValues);
                }

                // Delete request data
                var radioRequestData = QueryRequestData.Invoke(Context, radioInstanceId);

                if (radioRequestData != null)
                {
                    // Only artist radio keeps extra ArtistData rows under the same
                    // RadioInstanceId, so only that request type needs them removed.
                    if (radioRequestData is ArtistRadioRequestData)
                    {
                        var artistData = QueryArtistData.Invoke(Context, radioInstanceId);

                        if (artistData != null)
                        {
                            Context.ArtistData.DeleteAllOnSubmit(artistData);
                        }
                    }

                    Context.RequestData.DeleteOnSubmit(radioRequestData);
                    SubmitChanges(Context, RefreshMode.KeepCurrentValues);
                }

                // Delete radio station
                var radioStationData = QueryRadioStation.Invoke(Context, radioInstanceId);

                if (radioStationData != null)
                {
                    Context.RadioStations.DeleteOnSubmit(radioStationData);
                    SubmitChanges(Context, RefreshMode.KeepCurrentValues);
                }
            }
        }

        public void DeleteRadioUsage(int id)
        {
            using (Context.BeginLock())
            {
                var radioUsageData = Context.Usage
                    .FirstOrDefault(t => t.Id == id);

                if (radioUsageData != null)
                {
                    Context.Usage.DeleteOnSubmit(radioUsageData);
                    Context.SubmitChanges();
                }
            }
        }

        public void DeleteRecentSong(string artist, string name)
        {
            using (Context.BeginLock())
            {
                // Passing null as the id makes the query match every stored row for this name and
                // artist, whatever its id.
                var recentSongs = _fetchTrack.Invoke(Context, null, name, artist).ToList();

                foreach (var recentSong in recentSongs)
                {
                    if (recentSong != null)
                    {
                        Context.RecentlyPlayedTracks.DeleteOnSubmit(recentSong);
                    }
                }

                SubmitChanges(Context);
            }
        }

        public void DeleteTracks(IEnumerable<IRadioTrackData> radioTracks)
        {
            using (Context.BeginLock())
            {
                // Every element must be a RadioTrackData, or the Cast throws.
                Context.Tracks.DeleteAllOnSubmit(radioTracks.Cast<RadioTrackData>());
                SubmitChanges(Context);
            }
        }

        public void DeleteTracks(string radioInstanceId)
        {
            using (Context.BeginLock())
            {
                Context.Tracks.DeleteAllOnSubmit(Context.Tracks.Where(t => t.RadioInstanceId == radioInstanceId));
                SubmitChanges(Context);
            }
        }

        public IList<IRadioStationData> FetchAllRadioStations()
        {
            IList<IRadioStationData> stations;

            using (Context.BeginLock())
            {
                // Creates the database on first use, so a fresh install returns an empty list
                // instead of failing.
                if (!Context.DatabaseExists())
                {
                    Context.CreateDatabase();
                }

                // ToList runs the query inside the lock, so callers get a materialised list rather
                // than a query that would execute later.
                stations = Context.RadioStations.Cast<IRadioStationData>().ToList();
            }

            return stations;
        }

        public IArtistRadioRequestData FetchArtistRadioRequestData(string radioInstanceId)
        {
            IArtistRadioRequestData data;

            using (Context.BeginLock())
            {
                data = _queryArtistRadioRequestData.Invoke(Context, radioInstanceId);
            }

            return data;
        }

        public RadioInitialisationStatus FetchInitialisationStatus(string radioInstanceId)
        {
            RadioInitialisationStatus status;

            using (Context.BeginLock())
            {
                status = _queryInitialisationStatus.Invoke(Context, radioInstanceId);
            }

            return status;
        }

        public IGarvaToRequestData FetchGarvaToRequestData(string radioInstanceId)
        {
            IGarvaToRequestData data;

            using (Context.BeginLock())
            {
                data = _queryIGarvaToRequestData.Invoke(Context, radioInstanceId);
            }

            return data;
        }

        public IEnumerable<IGarvaToRequestData> FetchGarvaToRequestDataByRequestParams(string radioStationApiId)
        {
            using (Context.BeginLock())
            {
                // Materialised before the lock is released. Yields an empty list when no request
                // data carries this API station id.
                return _queryGarvaToStationByStationId.Invoke(Context, radioStationApiId).ToList();
            }
        }

        public IRadioStationData FetchGarvaToStationByRequestParams(string radioStationApiId,
            RadioPlaybackMode playbackMode)
        {
            using (Context.BeginLock())
            {
                // Returns null when no Mix station in this mode uses the API station id.
                return _queryGarvaToStationByRequestParams.Invoke(Context, radioStationApiId,
                    playbackMode);
            }
        }

        public bool FetchMvhNewListUpdated(string radioInstanceId)
        {
            using (Context.BeginLock())
            {
                // False when the station is unknown.
                return _queryMvhNewListUpdated.Invoke(Context, radioInstanceId);
            }
        }

        public IRadioStationData FetchPlayMeRadioStationByRequestParams(string radioStationId, RadioPlaybackMode playbackMode)
        {
            using (Context.BeginLock())
            {
                // Matches on the instance id, with the PlayMe type and playback mode also
                // required. The result is null otherwise.
                return _queryPlayMeRadioStationByRequestParams.Invoke(Context, radioStationId, playbackMode);
            }
        }

        public IPlayMeRequestData FetchPlayMeRequestData(string radioInstanceId)
        {
            IPlayMeRequestData data;

            using (Context.BeginLock())
            {
                data = _queryIPlayMeRequestData.Invoke(Context, radioInstanceId);
            }

            return data;
        }

        public PlaySessionData FetchPlaySession(string sessionId)
        {
            PlaySessionData data;

            using (Context.BeginLock())
            {
                // Returns null when no session has this id.
                data = _queryPlaySessionData.Invoke(Context, sessionId);
            }

            return data;
        }

        public PlaySessionData FetchPlaySession(string userId, string seeds)
        {
            PlaySessionData data;

            using (Context.BeginLock())
            {
                // Returns the first session for this user and seed string, or null.
                // DeletePlaySessions(userId, seeds) handles all matches.
                data = _queryPlaySessionDataWithUserIdAndSeeds.Invoke(Context, userId, seeds);
            }

            return data;
        }

        public IPreviewRadioRequestData FetchPreviewRadioRequestData(string radioInstanceId)
        {
            IPreviewRadioRequestData data;

            using (Context.BeginLock())
            {
                data = _queryPreviewRadioRequestData.Invoke(Context, radioInstanceId);
            }
            return data;
        }

        public IRadioStationData FetchPreviewRadioStationByRequestParams(string entityId,
            RadioPlaybackMode playbackMode)
        {
            using (Context.BeginLock())
            {
                // The query already filters on playbackMode, so the refresh below happens only
                // when Preview itself was requested and found.
                var result = _queryPreviewRadioStationByRequestParams.Invoke(Context, entityId, playbackMode);

                if (result != null && result.PlaybackMode == RadioPlaybackMode.Preview)
                {
                    // Reloads a found preview station from the store and overwrites cached values,
                    // so callers see stored fields rather than earlier in-memory state.
                    Context.Refresh(RefreshMode.OverwriteCurrentValues, result);
                }

                return result;
            }
        }

        public IList<IRecentlyPlayedTrackData> FetchRecentlyPlayedAlbums(IRecentlyPlayedTrackData trackToExclude, int count = 200)
        {
            using (Context.BeginLock())
            {
                // Default count is 200. ToList inside the lock materialises the query before
                // release.
                return _queryRecentlyPlayedLocalAlbums.Invoke(Context, count, trackToExclude).Cast<IRecentlyPlayedTrackData>().ToList();
            }
        }

        public IList<IRecentlyPlayedTrackData> FetchRecentlyPlayedTracks(int count = 200)
        {
            using (Context.BeginLock())
            {
                // Returns up to count rows, newest LastPlayedDate first. The default of 200
                // matches the SlimRecentlyPlayedTrackList default.
                return _queryRecentlyPlayedTracks.Invoke(Context, count).Cast<IRecentlyPlayedTrackData>().ToList();
            }
        }

        public int FetchTracksRemaining(string radioInstanceId)
        {
            using (Context.BeginLock())
            {
                // Reloads the stations from the store first, so TracksRemaining reflects the
                // stored value rather than a cached one. An unknown station id gives 0.
                Context.Refresh(RefreshMode.OverwriteCurrentValues, Context.RadioStations);
                var radioStation = QueryRadioStation.Invoke(Context, radioInstanceId);
                return radioStation != null ? radioStation.TracksRemaining : 0;
            }
        }

        public IList<UserHistoryData> GetAndClearUserHistoryData()
        {
            using (Context.BeginLock())
            {
                // Snapshots every row, then deletes them all. The returned list still holds the
                // removed rows, so each history entry is handed out once.
                var userHistoryData = Context.UserHistory.ToList();
                Context.UserHistory.DeleteAllOnSubmit(userHistoryData);
                Context.SubmitChanges();
                return userHistoryData;
            }
        }

        public IRadioTrackData GetLastPlayedRadioItem()
        {
            IRadioTrackData data;

            using (Context.BeginLock())
            {
                data = _queryLastPlayedRadioTrack.Invoke(Context);
            }

            return data;
        }

        public RadioUsageData GetLastRadioUsageData(string radioStation)
        {
            RadioUsageData data;

            using (Context.BeginLock())
            {
                data = _queryLastRadioUsageDataByStation.Invoke(Context, radioStation);
            }

            return data;
        }

        public IRadioUsageData GetNextRadioUsage()
        {
            try
            {
                using (Context.BeginLock())
                {
                    // A null Completed counts as not completed. No ordering is applied, so which
                    // open usage comes back is whatever the store returns first.
                    return Context.Usage.FirstOrDefault(use => use.Completed.GetValueOrDefault(false) == false);
                }
            }
            catch (Exception e)
            {
                // Errors are logged and the method falls through to return null, the same result
                // as having no open usage.
                ClientLogger.LogAsync(e, ClientLogCategory.KnownException, false);
            }

            return null;
        }

        public int GetRecentlyPlayedTracksCount()
        {
            int count;

            using (Context.BeginLock())
            {
                count = Context.RecentlyPlayedTracks.Count();
            }

            return count;
        }

        public IRadioTrackData GetTrackById(string radioInstanceId, string entityId)
        {
            using (Context.BeginLock())
            {
                // Delegates to the base class query. The result is whatever it returns, null
                // included.
                var trackItem = QueryTrackByEntityId.Invoke(Context, radioInstanceId, entityId);
                return trackItem;
            }
        }

        public void Insert(IRadioStationData radioStation)
        {
            var radioStationData = radioStation as RadioStationData;

            if (radioStationData != null)
            {
                using (Context.BeginLock())
                {
                    Context.RadioStations.InsertOnSubmit(radioStationData);
                    Context.SubmitChanges();
                }
            }
        }

        public void Insert(IRadioSkipData skipData)
        {
            var skipItem = skipData as RadioSkipData;

            if (skipItem != null)
            {
                using (Context.BeginLock())
                {
                    // KeepChanges reloads tracked skip rows from the store while keeping local
                    // edits, and only then is the new row queued and submitted.
                    Context.Refresh(RefreshMode.KeepChanges, Context.SkipData);

                    Context.SkipData.InsertOnSubmit(skipItem);
                    Context.SubmitChanges();
                }
            }
        }

        public void Insert(IRadioRequestData requestData)
        {
            var requestItem = requestData as RadioRequestData;

            if (requestItem != null)
            {
                using (Context.BeginLock())
                {
                    Context.RequestData.InsertOnSubmit(requestItem);
                    SubmitChanges(Context);
                }
            }
        }

        public void Insert(IRadioHighQualityAudioData highQualityAudioData)
        {
            var highQualityAudioItem = highQualityAudioData as RadioHighQualityAudioData;

            if (highQualityAudioItem != null)
            {
                using (Context.BeginLock())
                {
                    // Same refresh pattern as for skip data: stored values come in and local
                    // changes stay before the insert.
                    Context.Refresh(RefreshMode.KeepChanges, Context.HighQualityAudioData);

                    Context.HighQualityAudioData.InsertOnSubmit(highQualityAudioItem);
                    Context.SubmitChanges();
                }
            }
        }

        public void Insert(IRecentlyPlayedTrackData recentlyPlayedTrack)
        {
            var recentlyPlayedTrackData = recentlyPlayedTrack as RecentlyPlayedTrackData;

            // Any argument that is not a RecentlyPlayedTrackData, null included, is reported as a
            // null argument.
            if (recentlyPlayedTrackData == null)
            {
                throw new ArgumentNullException("recentlyPlayedTrack");
            }

            // Tracks without a name are dropped without an error.
            if (string.IsNullOrEmpty(recentlyPlayedTrackData.Name)) return;

            using (Context.BeginLock())
            {
                try
                {
                    // A fresh GUID replaces any id the caller set, so every insert creates a new
                    // row, even for a track already present.
                    recentlyPlayedTrackData.Id = Guid.NewGuid().ToString();
                    Context.RecentlyPlayedTracks.InsertOnSubmit(recentlyPlayedTrackData);
                    Context.SubmitChanges();
                }
                catch (Exception e)
                {
                    // A failed insert is logged with the track name and not rethrown, so callers
                    // continue as if it succeeded.
                    var failedActionKeyValuePair = new KeyValuePair<string, string>("Failed Action",
                        "Tried to log recently played track.");
                    var inputParametersKeyValuePair = new KeyValuePair<string, string>("Recently Played Track",
                        recentlyPlayedTrackData.Name);

                    ClientLogger.LogAsync(e, ClientLogCategory.KnownException, false, failedActionKeyValuePair,
                        inputParametersKeyValuePair);
                }
            }
        }

        public void Insert(IPlaySession playSession)
        {
            var playSessionData = playSession as PlaySessionData;

            if (playSessionData == null)
            {
                return;
            }

            using (Context.BeginLock())
            {
                Context.PlaySessions.InsertOnSubmit(playSessionData);
                Context.SubmitChanges();
            }
        }

        public void ResetRadioRequestPageStartIndex(string radioInstanceId)
        {
            using (Context.BeginLock())
            {
                // The fetched request data is tracked by this context, so changing its
                // PageStartIndex and submitting persists the reset. With no GarvaTo data for the
                // id nothing happens.
                var data = FetchGarvaToRequestData(radioInstanceId);

                if (data != null)
                {
                    data.PageStartIndex = 0;
                    SubmitChanges(Context);
                }
            }
        }

        public void ResetSkipData()
        {
            using (Context.BeginLock())
            {
                // Clears the counter and period start on every skip row. OverwriteCurrentValues
                // then decides how any concurrency conflicts resolve.
                foreach (var skipData in Context.SkipData)
                {
                    skipData.SkipCount = 0;
                    skipData.SkipPeriodStart = null;
                }

                SubmitChanges(Context, RefreshMode.OverwriteCurrentValues);
            }
        }

        /// <summary>
        /// Trims the recently played list to the newest count rows.
        /// </summary>
        public void SlimRecentlyPlayedTrackList(int count = 200)
        {
            using (Context.BeginLock())
            {
                try
                {
                    // Example: 203 rows with count 200 returns the 201st newest, and the next line
                    // deletes it and the two older rows, leaving 200. Rows sharing that boundary
                    // date are deleted too, even if they rank newer.
                    var trackData = _firstRedundantTrack.Invoke(Context, count);
                    Context.RecentlyPlayedTracks.DeleteAllOnSubmit(Context.RecentlyPlayedTracks.Where(t => t.LastPlayedDate <= trackData.LastPlayedDate));
                    SubmitChanges(Context);
                }
                catch (InvalidOperationException e)
                {
                    var inputParameter = new KeyValuePair<string, string>("Exception thrown because",
                        string.Format("Method should only be called when there are more than {0} tracks", count));
                    ClientLogger.LogAsync(e, ClientLogCategory.KnownException, false, inputParameter);
                }
            }
        }

        public void Update(string radioInstanceId, RadioInitialisationStatus initialisationStatus)
        {
            using (Context.BeginLock())
            {
                // An unknown station id leaves the data unchanged.
                var radioStation = QueryRadioStation.Invoke(Context, radioInstanceId);

                if (radioStation != null)
                {
                    radioStation.InitialisationStatus = initialisationStatus;
                    SubmitChanges(Context, RefreshMode.KeepChanges);
                }
            }
        }

        public void Update(IRadioTrackData radioTrack)
        {
            using (Context.BeginLock())
            {
                // The argument is not touched. This submits every pending change on the shared
                // context, so edits the caller made to a tracked track object are saved.
                SubmitChanges(Context, RefreshMode.KeepChanges);
            }
        }

        public void Update(IEnumerable<IRadioTrackData> radioTracks)
        {
            using (Context.BeginLock())
            {
                // As with the single-track overload, this saves whatever changes the context is
                // tracking.
                SubmitChanges(Context, RefreshMode.KeepChanges);
            }
        }

        public void Update(IRadioRequestData requestData)
        {
            var requestItem = requestData as RadioRequestData;

            // Only a RadioRequestData triggers the submit. Its tracked edits, and any other
            // pending ones, are then saved.
            if (requestItem != null)
            {
                using (Context.BeginLock())
                {
                    SubmitChanges(Context, RefreshMode.KeepChanges);
                }
            }
        }

        public void UpdateActiveRadioInstanceId(string radioInstanceId)
        {
            using (Context.BeginLock())
            {
                // Adds a new active-station row with a UTC timestamp on each call, rather than
                // editing an existing row.
                Context.ActiveRadioStation.InsertOnSubmit(new ActiveRadioStationData
                {
                    RadioInstanceId = radioInstanceId,
                    Timestamp = DateTime.UtcNow
                });
                SubmitChanges(Context, RefreshMode.KeepChanges);
            }
        }

        public void UpdateRadioUsage(string entityId, string stationSeed, double secondsPlayed, double playPercentage,
            bool skipped)
        {
            using (Context.BeginLock())
            {
                // A null seed is matched as an empty string. Only a usage not yet marked completed
                // can be updated, so a second report for the same track and seed finds nothing.
                var usageData = Context.Usage
                    .FirstOrDefault(use => use.EntityId == entityId &&
                                           use.Seed == (stationSeed ?? string.Empty)
                                           && !use.Completed.GetValueOrDefault(false));

                if (usageData != null)
                {
                    usageData.SecondsPlayed = secondsPlayed;
                    usageData.PlayPosition = playPercentage;
                    usageData.Skipped = skipped;
                    // Marking it completed removes it from GetNextRadioUsage and from later
                    // matches here.
                    usageData.Completed = true;
                    SubmitChanges(Context);
                }
                else
                {
                    // When no open usage matches, nothing is written, and execution stops here
                    // only if a debugger is attached.
                    Debugger.Break();
                }
            }
        }

        public void AddMix(UserEvent userEvent)
        {
            using (Context.BeginLock())
            {
                // MixEventData wraps the user event. ContinueOnConflict makes LINQ to SQL try
                // every pending change and report conflicts only after all of them.
                Context.Mixes.InsertOnSubmit(new MixEventData(userEvent));
                Context.SubmitChanges(ConflictMode.ContinueOnConflict);
            }
        }

        public IEnumerable<MixEventData> FetchMixes()
        {
            IEnumerable<MixEventData> userEvent;
            using (Context.BeginLock())
            {
                // Materialised inside the lock, so the returned list does not query the context
                // after release.
                userEvent = Context.Mixes.ToList();
            }
            return userEvent;
            
        }

        public void Update(MixEventData mix)
        {
            using (Context.BeginLock())
            {
                // Like the other Update overloads, this saves edits already made to a tracked mix
                // entity.
                SubmitChanges(Context, RefreshMode.KeepChanges);
            }
        }

        public void AddProduct(UserEvent userEvent)
        {
            using (Context.BeginLock())
            {
                Context.Products.InsertOnSubmit(new ProductEventData(userEvent));
                SubmitChanges(Context);
            }
        }

        public IEnumerable<ProductEventData> FetchProducts()
        {
            IEnumerable<ProductEventData> userEvent;
            using (Context.BeginLock())
            {
                // The snapshot returned here can be passed to DeleteProducts after those events
                // have been handled.
                userEvent = Context.Products.ToList();
            }
            return userEvent;
        }

        public void DeleteProducts(List<ProductEventData> productEventData)
        {
            using (Context.BeginLock())
            {
                // Null entries are skipped. The remaining ones must be entities this context
                // tracks for the delete to apply.
                foreach (var data in productEventData)
                {
                    if (data != null)
                    {
                        Context.Products.DeleteOnSubmit(data);
                    }
                }
                SubmitChanges(Context);
            }
        }

        public void Delete(MixEventData mixData)
        {
            using (Context.BeginLock())
            {
                Context.Mixes.DeleteOnSubmit(mixData);
                SubmitChanges(Context);
            }
        }

        public void DeletePlaySessions(string userId, string seeds)
        {
            using(Context.BeginLock())
            {
                // Unlike FetchPlaySession(userId, seeds), this removes every session for the user
                // and seed string, not only the first.
                var playSessionData =  _queryAllPlaySessionDataWithUserIdAndSeeds.Invoke(Context, userId, seeds).ToList();

                // Nothing is submitted when no session matches.
                if(playSessionData != null && playSessionData.Any())
                {
                    Context.PlaySessions.DeleteAllOnSubmit(playSessionData);
                    SubmitChanges(Context);
                }
            }
        }

        public void DeletePlaySessions(string userId)
        {
            using (Context.BeginLock())
            {
                // Removes all sessions for the user whatever their seeds. With no matches, nothing
                // is submitted.
                var playSessionData = Context.PlaySessions.Where(p => p.UserId == userId).ToList();
                if (playSessionData.Any())
                {
                    Context.PlaySessions.DeleteAllOnSubmit(playSessionData);
                    SubmitChanges(Context);
                }
            }
        }
    }
}

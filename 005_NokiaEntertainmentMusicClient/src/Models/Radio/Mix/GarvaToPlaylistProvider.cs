/*
 * Plays a remote radio mix as a playlist. It fetches the mix in pages of tracks, caches them by
 * station index in RadioDataContext and hands them out one at a time. Configure sets the mix id,
 * and optionally a preloaded station; InitialiseCore then reuses, reloads or creates the stored
 * station. CurrentAsync and NextAsync go through GetTrackAsync and GetNextTrackAsync to move the
 * stored pointer and read the track at it. Before each read, CheckReadAheadAsync looks
 * PageReadAhead tracks ahead and fetches a missing page either inline or on a background dispatch.
 * Two semaphores order this: one lets only one pointer move run at a time, and the other is held
 * by blocking loads so that reads wait for their tracks to be inserted.
 */
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.Premium;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Entertainment.Music.Client.Models.Radio.Offline;
using Nokia.Music;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Private;
using Nokia.Music.Private.Commands;
using Nokia.Music.Private.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Net;

namespace Nokia.Entertainment.Music.Client.Models.Radio.Mix
{
    using Nokia.Music.Features.Errors;
    using Nokia.Music.Types;
    
    internal sealed class GarvaToPlaylistProvider : RadioPlaylistProviderBase, IGarvaToPlaylistProvider
    {
        #region Fields

        /// <summary>
        /// Number of tracks requested per GetRadioStationAsync call, so one load fills at most this
        /// many consecutive station indices.
        /// </summary>
        internal const int PageSize = 10;
        /// <summary>
        /// Distance past the pointer at which CheckReadAheadAsync checks for a stored track; for
        /// example, at pointer 12 it checks index 17.
        /// </summary>
        internal const int PageReadAhead = 5;

        /// <summary>
        /// Held across a whole GetNextTrackAsync call so that concurrent Current and Next calls
        /// cannot interleave their read-modify-write of NextTrackIndexToUse.
        /// </summary>
        private readonly SemaphoreSlim _semaphoreGetNextTrack = new SemaphoreSlim(1);
        /// <summary>
        /// Taken by LoadRadioTracksAsync only for blocking loads, and briefly by GetNextTrackAsync
        /// before it reads, so a read never overtakes an inline load; background loads never take
        /// it.
        /// </summary>
        private readonly SemaphoreSlim _semaphoreLoadNextTracks = new SemaphoreSlim(1);

        /// <summary>
        /// Set only by Configure(RadioStation); InitialiseCore tries it first, so a station whose
        /// first track is already known can start without fetching page 0.
        /// </summary>
        private RadioStation _stationWithFirstTrack = null;

        #endregion

        public GarvaToPlaylistProvider(IDispatcher dispatch) : base(dispatch)
        {
        }

        public override string SessionId => null;

        public GarvaToErrorState ErrorState => GarvaToErrorState.NoError;

        [Inject]
        public IAudioQualityManager AudioQualityManager { protected get; set; }

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        [Inject]
        public IMusicClient MusicClient { protected get; set; }

        /// <summary>
        /// Always true because the pointer wraps to index 0 past the last track, so the provider
        /// never reports an end of playlist.
        /// </summary>
        public override bool HasNext => true;

        public string GarvaToId { get; private set; }

        /// <summary>
        /// Fetches one page of PageSize tracks at the current audio quality and throws until a
        /// Configure overload has set a non-empty id. On success the mix's seeds are replaced with
        /// a single seed built from the mix id.
        /// </summary>
        private async Task<Response<Mix>> GetRadioStation(int? startIndex)
        {
            if (string.IsNullOrEmpty(GarvaToId))
            {
                throw new InvalidOperationException("Configure has not been called.");
            }

            var start = startIndex.HasValue || _stationWithFirstTrack == null
                ? startIndex ?? 0
                : new Random().Next(0, Math.Max(_stationWithFirstTrack.TrackCount - PageSize, 0));
            var mixResponse = await MusicClient.GetRadioStationAsync(GarvaToId, PageSize, start, new[] { AudioQualityManager.Quality }.ToList());
            if (mixResponse.Succeeded && mixResponse.Result != null)
            {
                mixResponse.Result.Seeds = new SeedCollection(new[] { Seed.FromMixId(GarvaToId) });
            }
            return mixResponse;
        }

        private async Task<RadioStation> ReadRadioStationFromDataContext()
        {
            return await this.RadioDataContext.ReadGarvaToStationByApiId(this.GarvaToId);
        }

        /// <summary>
        /// Converts an OK response into a RadioStation with the given quality and its pointer set
        /// to startIndex, so reads resume at the first fetched track.
        /// </summary>
        private Task<RadioStation> TakeRadioStationFromCommand(int startIndex, Response<Mix> response, SoundQuality quality)
        {
            if (response.StatusCode == HttpStatusCode.OK && response.StatusCode != null)
            {
                var radioStation = response.Result.ToRadioStation();
                radioStation.Quality = quality;
                radioStation.NextTrackIndexToUse = startIndex;
                return Task.FromResult(radioStation);
            }
            return null;
        }
        public void Configure(string garvaToId)
        {
            GarvaToId = garvaToId;
        }

        /// <summary>
        /// Keeps the whole station as well as its TypeData as the mix id, so InitialiseCore can
        /// insert it with its known first track instead of fetching.
        /// </summary>
        public void Configure(RadioStation radioStation)
        {
            if (radioStation == null)
            {
                throw new ArgumentNullException(nameof(radioStation));
            }

            GarvaToId = radioStation.TypeData;
            _stationWithFirstTrack = radioStation;
        }

        /// <summary>
        /// Checked by GetTrackAsync on every call; without this entitlement, both CurrentAsync and
        /// NextAsync yield null.
        /// </summary>
        protected override bool Entitlement()
        {
            return UserEntitlements.GarvaTo;
        }

        /// <summary>
        /// Passes false so the pointer is not advanced: repeated calls return the same track,
        /// though read-ahead may still start loads.
        /// </summary>
        public override Task<IPlaylistItem> CurrentAsync()
        {
            return GetTrackAsync(false);
        }

        public override Task<IPlaylistItem> NextAsync()
        {
            return GetTrackAsync(true);
        }

        /// <summary>
        /// Returns null when not entitled, when no station was set up or when the read yields no
        /// track, and throws if used before initialisation. Each returned item is logged to
        /// analytics as a playback at the station's quality.
        /// </summary>
        private async Task<IPlaylistItem> GetTrackAsync(bool incrementNextTrack)
        {
            if (!Entitled(() => Entitlement()))
            {
                return null;
            }

            if (!IsInitialised)
            {
                throw new InvalidOperationException("Not initialised!");
            }

            if (this.RadioStation == null)
            {
                return null;
            }

            var nextTrack = await GetNextTrackAsync(true, incrementNextTrack);

            if (nextTrack == null)
            {
                return null;
            }

            Logger.Debug(this, "Next Track for station {0} is index:{1} name:{2}", this.RadioStation.Id, nextTrack.StationIndex, nextTrack.Name);
            var trackItem = new RadioPlaylistItem(this.RadioStation, nextTrack, this.OfflineFileStore);
            this.MusicAnalytics.LogPlayback(true, trackItem, this.RadioStation.Quality);
            return trackItem;
        }

        /// <summary>
        /// Gets next track to play
        /// </summary>
        private async Task<RadioTrack> GetNextTrackAsync(bool checkReadAhead, bool incrementTrack = true)
        {
            // SemaphoreSlim(1) has no maximum count, so a release without a matching wait would
            // raise its count to two and let a read and a blocking load run together.
            var loadSemaphoreTaken = false;
            try
            {
                // The load semaphore is released in the finally block only once it has been taken.
                await _semaphoreGetNextTrack.WaitAsync();

                // Example: with a stored pointer of 12, NextAsync moves to 13 while CurrentAsync
                // stays at 12; CheckReadAheadAsync may then wrap the value to 0 at the end of the
                // station.
                var nextTrackIndexToUse = this.RadioStation.NextTrackIndexToUse;

                if (incrementTrack)
                {
                    nextTrackIndexToUse++;
                }

                nextTrackIndexToUse = await CheckReadAheadAsync(checkReadAhead, nextTrackIndexToUse);

                // A blocking load holds this semaphore until its finally block releases it.
                // Waiting here makes the read stop until any such load has finished.
                await _semaphoreLoadNextTracks.WaitAsync();
                loadSemaphoreTaken = true;

                Logger.Debug(this, "Moving ahead to next track in playlist");

                // The pointer is written back and persisted before the read, so the next call
                // starts from here even when no track is found at this index.
                this.RadioStation.NextTrackIndexToUse = nextTrackIndexToUse;

                await this.RadioDataContext.UpdateRadioStation(this.RadioStation);

                return await this.RadioDataContext.ReadRadioTrack(this.RadioStation.Id, nextTrackIndexToUse);
            }
            finally
            {
                _semaphoreGetNextTrack.Release();
                if (loadSemaphoreTaken)
                {
                    _semaphoreLoadNextTracks.Release();
                }
            }
        }

        /// <summary>
        /// Works out whether we need to load more tracks or skip to the beginning of the playlist
        /// </summary>
        private async Task<int> CheckReadAheadAsync(bool checkReadAhead, int nextTrackIndexToUse)
        {
            using (MethodTimerContext.Begin())
            {
                bool loadTracksInBackground = false;
                // A TrackCount of -1 is treated as unknown: the end-of-station wrap and the
                // read-ahead clamp are skipped, and loads are not bounded by the count.
                bool fetchTracks = -1 == this.RadioStation.TrackCount;
                // Wrap example: with 50 tracks, index 50 becomes 0, and the reset is stored on the
                // station at once.
                if (!fetchTracks && nextTrackIndexToUse >= this.RadioStation.TrackCount)
                {
                    this.RadioStation.NextTrackIndexToUse = nextTrackIndexToUse = 0;

                    // A positive result here means index 0 is not cached, so the station is loaded
                    // inline from 0 before the pointer can land there.
                    var firstTrackIndex = await this.RadioDataContext.MinimumAvailableTrackIndex(this.RadioStation.Id, 0);

                    if (firstTrackIndex > 0)
                    {
                        // wait until first track is available - eg 1st track may have not been loaded if it was POSTed to the last page to cache
                        Logger.Debug(this, "First track doesn't exist - prevent moving ahead until fetched");

                        // LoadRadioTracksAsync takes and releases the semaphore itself. The load is
                        // awaited here, so the read that follows finds the first track.
                        await LoadRadioTracksAsync(0, true);
                    }
                }

                // Without read-ahead, only the wrap above applies.
                if (!checkReadAhead)
                {
                    return nextTrackIndexToUse;
                }

                var readAheadTrackIndex = nextTrackIndexToUse + PageReadAhead;

                if (!fetchTracks)
                {
                    var readAheadIndex = await this.RadioDataContext.MaximumAvailableTrackIndex(this.RadioStation.Id);

                    // The look-ahead index is clamped when it passes the end of the station or the
                    // last stored track. If the stored tracks already reach the final index, it
                    // wraps to 0; otherwise it moves to the first index after the stored ones.
                    // Example: 50 tracks, pointer 12, look-ahead 17 and highest stored 14 give 15.
                    if (readAheadTrackIndex >= this.RadioStation.TrackCount || readAheadTrackIndex > readAheadIndex)
                    {
                        if (readAheadIndex == this.RadioStation.TrackCount - 1)
                        {
                            readAheadTrackIndex = 0;
                        }
                        else
                        {
                            readAheadTrackIndex = readAheadIndex + 1;
                        }
                    }
                }

                var readAheadTrackIndexExists = await this.RadioDataContext.RadioTrackAtIndexExists(this.RadioStation.Id, readAheadTrackIndex);

                if (!readAheadTrackIndexExists)
                {
                    int loadStart;
                    // Blocking is chosen when the missing index is the pointer itself, or when the
                    // look-ahead wrapped to 0 before the last track. For example, pointer 15 with
                    // highest stored 14 clamps the look-ahead to 15. The load then starts at the
                    // pointer and is awaited; otherwise the page at the look-ahead index is
                    // fetched in the background.
                    var stationsWasInitialisedFromStartSoMoveTrackPointerAhead = readAheadTrackIndex == 0 && nextTrackIndexToUse < this.RadioStation.TrackCount - 1 || readAheadTrackIndex == nextTrackIndexToUse;

                    if (stationsWasInitialisedFromStartSoMoveTrackPointerAhead)
                    {
                        loadTracksInBackground = true;
                        loadStart = nextTrackIndexToUse;
                    }
                    else
                    {
                        loadStart = readAheadTrackIndex;
                    }

                    // Loads starting at or past the known track count are skipped; with an unknown
                    // count they always run.
                    if (loadStart < this.RadioStation.TrackCount || fetchTracks)
                    {
                        if (loadTracksInBackground == true)
                        {
                            // If we need to load tracks in background, we have to wait until at least the first one has already loaded
                            await LoadRadioTracksAsync(loadStart, true);
                        }
                        else
                        {
                            // Not awaited, and it does not take the load semaphore, so reads
                            // continue while it runs; its errors are caught and logged inside
                            // LoadRadioTracksAsync.
                            Dispatch.ToBackground(() => LoadRadioTracksAsync(loadStart, false));
                        }
                    }
                }

                return nextTrackIndexToUse;
            }
        }


        /// <summary>
        ///  Loads tracks from the internet and persists them to the DB.
        /// </summary>
        /// <param name="startIndex">Index to start at for fetching tracks</param>
        /// <param name="preventNextUntilFinished">If true then it will wait until tracks loaded and inserted in DB</param>
        private async Task LoadRadioTracksAsync(int startIndex, bool preventNextUntilFinished)
        {
            // Only blocking loads take the semaphore, so GetNextTrackAsync waits for them; the
            // finally block releases it on every path, including failures.
            if (preventNextUntilFinished)
            {
                Logger.Debug(this, "Next track doesn't exist - prevent moving ahead until fetched");
                await _semaphoreLoadNextTracks.WaitAsync();
            }
            Logger.Debug(this, "Fetching station tracks from index {0}", startIndex);
            try
            {
                var response = await GetRadioStation(startIndex);

                switch (response.StatusCode)
                {
                    case HttpStatusCode.OK:
                        // The count is refreshed from the response only when it is not -1, so an
                        // unknown count stays unknown.
                        if (this.RadioStation.TrackCount != -1)
                        {
                            this.RadioStation.TrackCount = response.Result.TrackCount;
                        }
                        await InsertTracksIntoDatabase(startIndex, this.RadioStation, response);
                        break;
                    // A bad request, like any other non-OK status, leaves the database unchanged.
                    case HttpStatusCode.BadRequest:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so neither an awaiting caller nor a
                // background dispatch sees the exception.
                Logger.Error(this, "Error in LoadRadioTracksAsync: {0}", ex.Message);
            }
            finally
            {
                if (preventNextUntilFinished)
                {
                    Logger.Debug(this, "LoadRadioTracksAsyncOrig finished");
                    _semaphoreLoadNextTracks.Release();
                }
            }
        }

        /// <summary>
        /// Numbers the fetched tracks consecutively from startIndex and stores them, stopping
        /// before indices already stored so cached tracks are not replaced.
        /// </summary>
        private async Task InsertTracksIntoDatabase(int startIndex, RadioStation radioStation, Response<Mix> command)
        {
            var radioTracks = command.Result.RadioTracks.Select(x => x.ToRadioTrack()).ToList();
            var radioStationId = radioStation.Id;

            // Don't replace tracks that already exist in db
            var maxTrackIdForStation = await this.RadioDataContext.MinimumAvailableTrackIndex(radioStationId, startIndex);

            var newTracksToSave = new List<RadioTrack>();
            foreach (var track in radioTracks)
            {
                // The index returned for startIndex acts as a ceiling, and a negative value lets
                // every track through. Example: startIndex 15, ten tracks and ceiling 20 save
                // indices 15 to 19; once startIndex reaches the ceiling it stops increasing, so
                // the rest of the page is dropped.
                if (startIndex < maxTrackIdForStation || maxTrackIdForStation < 0)
                {
                    track.StationIndex = startIndex;
                    track.StationId = radioStationId;
                    newTracksToSave.Add(track);
                    startIndex++;
                }
            }

            Logger.Debug(this, "Adding {0} more tracks to station", newTracksToSave.Count);
            await this.RadioDataContext.InsertRadioTracks(newTracksToSave);
        }

        /// <summary>
        /// Takes one of three paths and reports whether RadioStation ended up set. With no stored
        /// station, one is built from the preloaded station or page 0. A stored station at another
        /// quality is refetched from its pointer. A stored station at the same quality is reused
        /// after expired tracks are purged.
        /// </summary>
        protected override async Task<bool> InitialiseCore()
        {
            var quality = AudioQualityManager.Quality;

            var replayPreLoadedStation = await ReadRadioStationFromDataContext();

            if (replayPreLoadedStation == null)
            {
                // Check if tracks need to be loaded from a pre-load POST (stored as a Mix entity)
                var initialisedFromPointerTrack =
                    await this.InitialiseFromPreLoadTrack(this._stationWithFirstTrack);

                // A preloaded station is used as it is; its later tracks arrive through read-ahead
                // loads.
                if (initialisedFromPointerTrack)
                {
                    this.RadioStation = this._stationWithFirstTrack;
                    return true;
                }

                var commandMix = await this.GetRadioStation(0);

                RadioStation radioStation = null;
                if (commandMix.Result != null)
                {
                    // The station and its first page are stored together; when the response has no
                    // result, RadioStation stays null and the method returns false.
                    radioStation = await TakeRadioStationFromCommand(0, commandMix, quality);
                    if (radioStation != null)
                    {
                        await this.RadioDataContext.InsertRadioStation(radioStation);
                        await this.InsertTracksIntoDatabase(0, radioStation, commandMix);
                    }
                }

                this.RadioStation = radioStation;
            }
            else
            {
                // Swapping between Quality or station needs to be updated in the DB
                if (replayPreLoadedStation.Quality != quality)
                {
                    // Playing new station - start at beginning
                    if (replayPreLoadedStation.StationType == RadioStationKind.More)
                    {
                        replayPreLoadedStation.NextTrackIndexToUse = 0;
                    }

                    var nextTrackIndexToUse = replayPreLoadedStation.NextTrackIndexToUse;

                    var newCommandMix = await GetRadioStation(nextTrackIndexToUse);

                    if (newCommandMix.Result != null)
                    {
                        var reloadedStation =
                            await TakeRadioStationFromCommand(nextTrackIndexToUse, newCommandMix, quality);

                        if (reloadedStation != null)
                        {
                            // The reloaded station keeps the stored id, so the update, the track
                            // delete and the insert all target the existing station and its
                            // tracks.
                            reloadedStation.Id = replayPreLoadedStation.Id;
                            reloadedStation.Quality = quality;

                            // update quality
                            await this.RadioDataContext.UpdateRadioStation(reloadedStation);

                            // Remove all tracks beyond nextTrackIndexToUse, as are no longer valid
                            await this.RadioDataContext.DeleteTracks(reloadedStation.Id,
                                                                     replayPreLoadedStation.NextTrackIndexToUse);

                            // Insert
                            await this.InsertTracksIntoDatabase(nextTrackIndexToUse, reloadedStation,
                                                                newCommandMix);
                        }

                        this.RadioStation = reloadedStation;
                    }
                    else
                    {
                        // With no result, the stored station is kept at its old quality and its
                        // cached tracks are left as they are.
                        this.RadioStation = replayPreLoadedStation;
                    }
                }
                else
                {
                    // The configured track lifetime in hours is passed to PurgeTracks for this
                    // station.
                    var purgeDate = this.ApplicationConfiguration.TrackTimeToLiveInHours;

                    // Remove tracks from database that expired
                    await this.RadioDataContext.PurgeTracks(replayPreLoadedStation.Id, purgeDate);

                    this.RadioStation = replayPreLoadedStation;
                }
            }

            return (this.RadioStation != null);
        }

        /// <summary>
        /// Succeeds only for a preloaded station at the current audio quality whose first track has
        /// a non-empty Source. The pointer is set to that track's station index, and the station is
        /// inserted before the track, which takes its StationId from the station after that insert.
        /// </summary>
        private async Task<bool> InitialiseFromPreLoadTrack(RadioStation stationWithFirstTrack)
        {
            if (stationWithFirstTrack != null && this.AudioQualityManager.Quality == stationWithFirstTrack.Quality)
            {
                var firstTrack = stationWithFirstTrack.FirstTrack;
                if (firstTrack != null && !string.IsNullOrEmpty(firstTrack.Source))
                {
                    stationWithFirstTrack.NextTrackIndexToUse = firstTrack.StationIndex;
                    stationWithFirstTrack.Quality = this.AudioQualityManager.Quality;

                    await this.RadioDataContext.InsertRadioStation(stationWithFirstTrack);

                    firstTrack.StationId = stationWithFirstTrack.Id;

                    await this.RadioDataContext.InsertRadioTracks(new List<RadioTrack> { firstTrack });
                    return true;
                }
            }

            return false;
        }
    }
}

/*
 * Supplies radio tracks for a station, reading them from a local repository first and otherwise
 * from a music service that returns up to fifty tracks per call, which are then stored.
 * RetrieveTracks looks up the station record, and RetrieveTracksCoreAsync checks whether enough
 * tracks are stored, moves the request index past the highest stored PlayIndex, and calls the
 * service. If the service answers BadRequest or returns no tracks, it retries once from index 1.
 * The first successful response for a station not yet in the repository also inserts a station row
 * and a request row. PrefetchTracks runs the same path to fill the store and can queue one track's
 * artwork into the image cache.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core.Data.Interfaces;
using Nokia.Media.AudioAgent.Core.Data.Types;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Music;
using Nokia.Music.Private;
using Nokia.Music.Private.Commands;
using Nokia.Music.Types;
using Nokia.Utilities.Culture;
using Nokia.Utilities.ImageCache;
using Nokia.Media.AudioAgent.Core.Models.Radio;

namespace Nokia.Media.AudioAgent.Core.Models
{
    public class GarvaToStationProvider : IStationProvider
    {
        /// <summary>
        /// Page size sent on every service call, whatever count the caller asked for.
        /// </summary>
        private const int MaxTracksFromService = 50; // Limitation of IAPI  Please do not increase.
        /// <summary>
        /// Count PrefetchTracks asks for, so the service is called whenever fewer than five tracks
        /// are stored from the current index.
        /// </summary>
        private const int TrackCacheLimit = 5;

        [Inject]
        public IApplicationCulture ApplicationCulture { get; set; }

        [Inject]
        public IMusicClientLogger ClientLogger { get; set; }

        [Inject]
        public IImageCachePipeline ImageCachePipeline { get; set; }

        [Inject]
        public IRadioDataRepositoryProvider RepositoryProvider { get; set; }

        [Inject]
        public IMusicClientFactory MusicClientFactory { get; set; }

        public bool RequiresNetworkConnection
        {
            // Always true, because any call may have to reach the music service.
            get { return true; }
        }

        public async Task PrefetchTracks(string stationId, int currentTrackIndex, bool prefetchArtwork)
        {
            // The call stores any fetched tracks in the repository, so its result is needed here
            // only to pick artwork.
            RadioResult<List<IRadioTrackData>> tracks = await RetrieveTracks(stationId, TrackCacheLimit, currentTrackIndex);

            // Artwork is queued only after a call with no error that returned more than two
            // tracks, and only for the list's first entry.
            if (prefetchArtwork && tracks.Error == RadioError.None && tracks.Value.Count > 2)
            {
                IRadioTrackData track = tracks.Value[0];
                if (track.Artwork != null && track.Artwork.IsAbsoluteUri)
                {
                    ImageCacheRequest request = new ImageCacheRequest() { Source = track.Artwork.AbsoluteUri, Timeout = BackgroundConstants.RequestTimeout };
                    // Not awaited, and the completion callback does nothing, so PrefetchTracks
                    // returns without waiting for the image request.
                    Task.Run(() => ImageCachePipeline.BeginRequest(request, x => { })).ConfigureAwait(false);
                }
            }
        }

        public async Task<RadioResult<List<IRadioTrackData>>> RetrieveTracks(string stationId, int numberToFetch, int requiredTrackIndex)
        {
            // Any error other than None counts as the station not existing, which later makes the
            // first successful fetch create it; the stored name is passed on only when a record
            // came back.
            IRadioStationData stationData = RepositoryProvider.Value.FetchAndValidateStationData(stationId, out RadioError dataError);

            bool stationExists = dataError == RadioError.None;
            return await RetrieveTracksCoreAsync(stationId, numberToFetch, requiredTrackIndex, stationExists, stationData?.Name);
        }

        /// <summary>
        /// Maps each service product to a RadioTrackData, skipping products with neither a standard
        /// nor a high-quality source. PlayIndex is fromIndex plus the product's position in the
        /// response, so skips leave gaps: with fromIndex 10 and the third product skipped, the
        /// indexes are 10, 11, 13.
        /// </summary>
        private static List<IRadioTrackData> CreateTrackListFromGetStationResponse(
            string radioId,
            int fromIndex,
            Mix station)
        {
            var tracks = new List<IRadioTrackData>();

            for (int index = 0; index < station.RadioTracks.Count; index++)
            {
                Product sourceTrack = station.RadioTracks[index];
                if (sourceTrack.StandardSource == null && sourceTrack.HighQualitySource == null)
                {
                    // Don't bother creating the track.
                }
                else
                {
                    tracks.Add(
                        new RadioTrackData
                        {
                            RadioInstanceId = radioId,
                            Name = sourceTrack.Name,
                            AlbumName = sourceTrack.TakenFrom != null ? sourceTrack.TakenFrom.Name : null,
                            ArtistName = sourceTrack.ArtistName,
                            ArtistId =
                                sourceTrack.Performers != null
                                    ? sourceTrack.Performers.Select(p => p.Id).FirstOrDefault()
                                    : null,
                            Artwork = sourceTrack.Thumb200Uri,
                            EntityId = sourceTrack.Id,
                            Duration = sourceTrack.Duration.GetValueOrDefault(),
                            Source = sourceTrack.StandardSource,
                            HighQualitySource = sourceTrack.HighQualitySource,
                            PlayIndex = fromIndex + index,
                            ParentalAdvisory = sourceTrack.ParentalAdvisory
                        });
                }
            }

            return tracks;
        }

        private List<IRadioTrackData> FetchTracksFromDb(string stationId, int numberToFetch, int fromIndex)
        {
            // Materialised into a list so the caller can count and sort it more than once.
            List<IRadioTrackData> existingTracks =
                RepositoryProvider.Value.FetchTracks(stationId, fromIndex, numberToFetch).ToList();
            return existingTracks;
        }

        /// <summary>
        /// Asks the service for one page starting at fromIndex, listing high quality before normal
        /// quality, and stores the mapped tracks. On failure or an empty page it returns an empty
        /// list together with the error taken from the response.
        /// </summary>
        private async Task<RadioResult<List<IRadioTrackData>>> FetchTracksFromServiceAndAddToDbAsync(string stationId,
            int fromIndex,
            RadioPlaybackMode playbackMode, bool stationExists,
            string existingStationName)
        {
            var musicClient = MusicClientFactory.Create();

            Response<Mix> response = await musicClient.GetRadioStationAsync(
                stationId,
                MaxTracksFromService,
                fromIndex,
                new List<SoundQuality> { SoundQuality.High, SoundQuality.Normal });

            var tracks = new List<IRadioTrackData>();

            if (response != null && response.Succeeded && response.Result.RadioTracks.Any())
            {
                if (!stationExists)
                {
                    // The station row is inserted before its tracks are added.
                    CreateNewStationFromResponse(response.Result, existingStationName, playbackMode, fromIndex);
                }

                // Create track list and insert to database
                tracks = CreateTrackListFromGetStationResponse(stationId, fromIndex, response.Result);
                // The list stored here is the same list returned to the caller.
                RepositoryProvider.Value.Add(tracks);
            }

            return new RadioResult<List<IRadioTrackData>>(tracks, response.RadioError());
        }

        /// <summary>
        /// With the Conditional attributes, calls to this method are compiled only when
        /// LOGGING_ENABLED or DEBUG is defined. It reads up to 1000 stored tracks from index 0 and
        /// logs, by PlayIndex, those whose EntityId matches a track being added.
        /// </summary>
        [Conditional("LOGGING_ENABLED")]
        [Conditional("DEBUG")]
        private void ReportDuplicateTracks(string stationId, IEnumerable<IRadioTrackData> tracksToAdd, int fromIndex)
        {
            // Get existing tracks that match the entity id of the track-to-add
            List<IRadioTrackData> currentTracks = this.FetchTracksFromDb(stationId, 1000, 0);

            List<string> newEntities = tracksToAdd.Select(t => t.EntityId).ToList();

            if (currentTracks != null)
            {
                var duplicates =
                    currentTracks.Where(t => newEntities.Contains(t.EntityId))
                        .Select(t => new { t.EntityId, Playindex = t.PlayIndex })
                        .OrderBy(t => t.Playindex)
                        .ToArray();

                if (duplicates.Any())
                {
                    KeyValuePair<string, string>[] logProperties = new[]
                                                                   {
                                                                       new KeyValuePair<string, string>("Station Id",
                                                                           stationId),
                                                                       new KeyValuePair<string, string>("Start Index",
                                                                           fromIndex.ToString(
                                                                               CultureInfo.InvariantCulture))
                                                                   };
                    var dupes = new StringBuilder();
                    for (int i = 0; i < duplicates.Length; i++)
                    {
                        // The format arguments are out of order, so {2} is the play index and {1}
                        // is the entity id.
                        dupes.AppendFormat("Duplicate {0}: PlayIndex={2} EntityId={1}{3}",
                            i,
                            duplicates[i].EntityId,
                            duplicates[i].Playindex,
                            Environment.NewLine);
                    }

                    this.ClientLogger.LogInfo("Duplicate track(s) returned from service",
                        ClientLogCategory.DuplicateTrack,
                        dupes.ToString(),
                        logProperties);
                }
            }
        }

        private async Task<RadioResult<List<IRadioTrackData>>> RetrieveTracksCoreAsync(
            string stationId,
            int numberToFetch,
            int index,
            bool stationExists,
            string existingStationName)
        {
            // Only when the store holds numberToFetch tracks from index is the service skipped.
            // Example: with numberToFetch 5 and index 20, if the stored tracks are 20, 21 and 22,
            // index becomes 23, the service is asked for 50 tracks from 23, and only those fetched
            // tracks are returned, not the three stored ones.
            List<IRadioTrackData> existingTracks = this.FetchTracksFromDb(stationId, numberToFetch, index);

            if (existingTracks.Count >= numberToFetch)
            {
                // the database has all the tracks we need, return these.
                return new RadioResult<List<IRadioTrackData>>(existingTracks);
            }
            else if (existingTracks.Any() && existingTracks.OrderBy(x => x.PlayIndex).Last().PlayIndex > index)
            {
                // if the IAPI is not ineligent enough to ask us from an index beyond the end of the current set
                // correct the index to start requesting after the highest track index.    
                index = existingTracks.OrderBy(x => x.PlayIndex).Last().PlayIndex + 1;
            }

            // Tracks are always fetched in streaming mode here.
            RadioResult<List<IRadioTrackData>> fetchedTracks =
                await FetchTracksFromServiceAndAddToDbAsync(stationId, index, RadioPlaybackMode.Streaming, stationExists,
                    existingStationName);

            // Only BadRequest or a successful empty page triggers the single retry from index 1;
            // any other error is returned as it is, and the retry's result is returned whatever it
            // holds.
            if (fetchedTracks.Error == RadioError.BadRequest ||
                (fetchedTracks.Error == RadioError.None && fetchedTracks.Value.Count == 0))
            {
                // The IAPI asked us for tracks beyond the end of the current set, start from 1 to loop the set.
                fetchedTracks =
                    await FetchTracksFromServiceAndAddToDbAsync(stationId, 1, RadioPlaybackMode.Streaming,
                        stationExists,
                        existingStationName);
            }

            return fetchedTracks;
        }

        /// <summary>
        /// Builds the station row and its request row from the first service response for a station
        /// that has no stored record.
        /// </summary>
        private void CreateNewStationFromResponse(Mix station, string existingStationName,
            RadioPlaybackMode playbackMode, int playIndex)
        {
            if (station.Name == null)
            {
                // The service name is kept when present; otherwise the name from the repository is
                // written back into the response object.
                station.Name = existingStationName ?? station.Name;
            }

            // PlayIndex records the index the tracks were requested from, and TracksRemaining
            // starts at int.MaxValue.
            RadioStationData stationData = new RadioStationData()
                                           {
                                               RadioInstanceId = station.Id,
                                               InitialisationStatus = RadioInitialisationStatus.None,
                                               PlaybackMode = playbackMode,
                                               Name = station.Name,
                                               Artwork200x200 = station.Thumb200Uri?.ToString(),
                                               PlayIndex = playIndex,
                                               LastListenedDate = null,
                                               DateRefreshed = DateTime.UtcNow,
                                               TracksRemaining = int.MaxValue,
                                               TotalTrackCount = station.TrackCount,
                                               MvhNewListUpdated = false,
                                               ParentalAdvisory = station.ParentalAdvisory,
                                               RadioType = GetRadioProviderType()
                                           };

            // The station row is inserted before the request row that refers to it.
            this.RepositoryProvider.Value.Insert(stationData);

            IRadioRequestData requestData = CreateAndPopulateRequestData(station.Id);
            // The request row takes its instance id from the station row just inserted, plus the
            // current territory and the same provider type.
            requestData.RadioInstanceId = stationData.RadioInstanceId;
            requestData.Territory = this.ApplicationCulture.Territory;
            requestData.RadioType = GetRadioProviderType();
            this.RepositoryProvider.Value.Insert(requestData);
        }

        protected IRadioRequestData CreateAndPopulateRequestData(string stationId)
        {
            // PageStartIndex always starts at 0, whatever index the first tracks were fetched
            // from.
            return new GarvaToRequestData()
                   {
                       RadioStationApiId = stationId,
                       PageStartIndex = 0,
                   };
        }

        protected RadioProviderType GetRadioProviderType()
        {
            // Both the station row and the request row are tagged with this type.
            return RadioProviderType.Mix;
        }
    }
}

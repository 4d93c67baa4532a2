/*
 * Provides the shared base for radio data providers, whose station and track state lives in an
 * IRadioDataRepository keyed by a radio instance id rather than in the object. One constructor
 * takes only a playback mode and leaves the instance id unset until SetDataProviderProperties
 * supplies it. The other takes an instance id whose station data must already be stored.
 * Initialise either clears stored tracks and starts a fetch through the abstract
 * RequestRadioStationTracksHook, or raises Initialised at once. The protected helpers let
 * subclasses convert playlist items or Products to RadioTrack, store them with running play
 * indexes, refresh the stored station and signal initialisation.
 */
#region using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.Data.Interfaces;
using Nokia.Media.AudioAgent.Core.Data.Types;
using Nokia.Media.AudioAgent.Core.Debugging;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Private;
using Nokia.Music.Types;
using Nokia.Service.Media.Types.Radio;
using Nokia.Utilities.Culture;

#endregion

namespace Nokia.Media.MusicClient.Models.Radio.Data
{
    public abstract class RadioDataProviderBase<TResult> : IRadioDataProvider
        where TResult : class, IRadioStation
    {
        /// <summary>
        /// RadioInstanceId stays null after this constructor, so the repository-backed properties
        /// are only usable once a subclass calls SetDataProviderProperties. Arguments are checked
        /// in order, so the first bad one is the one reported.
        /// </summary>
        protected RadioDataProviderBase(IMusicClientFactory musicClientFactory,
            IApplicationCulture applicationCulture, 
            IRadioDataRepository radioDataRepository,
            RadioPlaybackMode playbackMode)
        {
            if (musicClientFactory == null)
            {
                throw new ArgumentNullException("musicClientFactory");
            }
            MusicClientFactory = musicClientFactory;

            if (applicationCulture == null)
            {
                throw new ArgumentNullException("applicationCulture");
            }
            ApplicationCulture = applicationCulture;

            if (radioDataRepository == null)
            {
                throw new ArgumentNullException("radioDataRepository");
            }
            DataRepository = radioDataRepository;

            // A None mode is rejected with InvalidOperationException rather than an argument
            // exception.
            if (playbackMode == RadioPlaybackMode.None)
            {
                throw new InvalidOperationException("RadioPlaybackMode must be set correctly.");
            }
            PlaybackMode = playbackMode;
        }

        /// <summary>
        /// PlaybackMode is not passed here; it is taken from the stored station data via
        /// EnsureDataContextExists.
        /// </summary>
        protected RadioDataProviderBase(IMusicClientFactory musicClientFactory,
            IApplicationCulture applicationCulture, 
            IRadioDataRepository radioDataRepository,
            string radioInstanceId)
        {
            if (musicClientFactory == null)
            {
                throw new ArgumentNullException("musicClientFactory");
            }
            MusicClientFactory = musicClientFactory;

            if (applicationCulture == null)
            {
                throw new ArgumentNullException("applicationCulture");
            }
            ApplicationCulture = applicationCulture;

            if (radioDataRepository == null)
            {
                throw new ArgumentNullException("radioDataRepository");
            }
            DataRepository = radioDataRepository;

            // An empty id also raises ArgumentNullException, not ArgumentException.
            if (String.IsNullOrEmpty(radioInstanceId))
            {
                throw new ArgumentNullException("radioInstanceId");
            }
            EnsureDataContextExists(radioInstanceId);
        }

        /// <summary>
        /// Occurs when an error occurs either on the client or returned by the service.
        /// </summary>
        public event EventHandler<RadioErrorEventArgs> Error;

        /// <summary>
        /// Occurs when the initialisation has finished.
        /// </summary>
        public event EventHandler<EventArgs> Initialised;

        public string Artwork200x200 { get; private set; }

        public DateTime DateRefreshed { get; private set; }

        /// <summary>
        /// Reads and writes go straight to the repository, so every provider built for the same
        /// instance id sees the same status.
        /// </summary>
        public RadioInitialisationStatus InitialisationStatus
        {
            get
            {
                return DataRepository.FetchInitialisationStatus(RadioInstanceId);
            }
            set
            {
                DataRepository.Update(RadioInstanceId, value);
            }
        }

        public bool MvhNewListUpdated
        {
            get 
            { 
                return DataRepository.FetchMvhNewListUpdated(RadioInstanceId); 
            }
        }

        public string Name { get; private set; }

        public bool ParentalAdvisory { get; private set; }

        public RadioPlaybackMode PlaybackMode { get; private set; }

        public string RadioInstanceId { get; private set; }

        /// <summary>
        /// RequestRadioStationTracks sets this to true; nothing in this class sets it back to
        /// false.
        /// </summary>
        public bool RequestRadioTracksInProgress { get; protected set; }

        protected IApplicationCulture ApplicationCulture { get; private set; }

        protected IRadioDataRepository DataRepository { get; private set; }

        /// <summary>
        /// This is null until Initialise runs, and RequestRadioStationTracks writes to it, so
        /// calling that method first throws NullReferenceException.
        /// </summary>
        protected RadioDataRequestSettings DataRequestSettings { get; private set; }

        protected IMusicClientFactory MusicClientFactory { get; private set; }

        /// <summary>
        /// Each access re-fetches from the repository, and a missing station throws instead of
        /// returning null.
        /// </summary>
        protected IRadioStationData RadioStationData
        {
            get
            {
                var radioStationData = DataRepository.FetchRadioStation(RadioInstanceId);

                if (radioStationData == null)
                {
                    throw new InvalidOperationException(String.Format("Unable to fetch radio station data for {0}", RadioInstanceId));
                }

                // Don't worry about flagging this radio station as stale here as we don't want the viewmodels to be getting into an infinite loop of initing the viewmodel.
                return radioStationData;
            }
        }

        public int TracksRemaining
        {
            get 
            { 
                return DataRepository.FetchTracksRemaining(RadioInstanceId); 
            }
        }

        /// <summary>
        /// This is a per-object guard that stops Initialised from firing more than once until
        /// Reinitialise clears it.
        /// </summary>
        private bool IsInitialised { get; set; }

        public abstract RadioDataMode RadioDataMode { get; }

        /// <summary>
        /// A status of Unintialised or StationFetched means no usable tracks are stored. Stale
        /// tracks and the paging index are cleared so the fetch restarts from the first page. Any
        /// later status means tracks already exist, so Initialised is raised without fetching.
        /// </summary>
        public virtual void Initialise(RadioDataRequestSettings requestSettings)
        {
            DataRequestSettings = requestSettings;
            if (InitialisationStatus == RadioInitialisationStatus.Unintialised || InitialisationStatus == RadioInitialisationStatus.StationFetched)
            {
                DataRepository.DeleteTracks(RadioInstanceId);
                DataRepository.ResetRadioRequestPageStartIndex(RadioInstanceId);
                // The returned Task is not awaited, so Initialise returns before the fetch
                // completes. Completion has to be reported through OnInitialised rather than by
                // this method returning.
                RequestRadioStationTracksHook();
            }
            else
            {
                OnInitialised();
            }
        }

        /// <summary>
        /// Only the in-memory guard is reset; the stored status is left alone. A station past
        /// StationFetched therefore just raises Initialised again without refetching.
        /// </summary>
        public virtual void Reinitialise(RadioDataRequestSettings requestSettings)
        {
            IsInitialised = false;
            Initialise(requestSettings);
        }

        /// <summary>
        /// The high-quality flag is re-read from the repository on every request, so a change made
        /// since Initialise applies to the next page fetched.
        /// </summary>
        public void RequestRadioStationTracks()
        {
            RequestRadioTracksInProgress = true;
            var isHighQuality = DataRepository.FetchRadioStationHighQuality(RadioInstanceId);
            DataRequestSettings.HighQualityAudio = isHighQuality;
            RequestRadioStationTracksHook();
        }

        public abstract Task RequestRadioStationTracksHook();

        /// <summary>
        /// StationTrackIndex follows enumeration order from 0, so three items get 0, 1 and 2.
        /// Duration is truncated to whole seconds, so 3:45.9 becomes 225. When isHighQuality is
        /// true, Source fills both the standard and high-quality fields.
        /// </summary>
        protected IEnumerable<RadioTrack> ConvertToRadioTracks(IEnumerable<IPlaylistItem> offlineTracks, bool isHighQuality)
        {
            var tracks = new List<RadioTrack>();
            int stationTrackIndex = 0;
            foreach (var reverseMapped in offlineTracks)
            {
                tracks.Add(new RadioTrack()
                {
                    AlbumName = reverseMapped.AlbumName,
                    ArtistId = reverseMapped.ArtistId,
                    ArtistName = reverseMapped.ArtistName,
                    Artwork = reverseMapped.Artwork,
                    Duration = (int)reverseMapped.Duration.TotalSeconds,
                    HighQualitySource = isHighQuality ? reverseMapped.Source : null,
                    Id = reverseMapped.StoreId,
                    Name = reverseMapped.Name,
                    ParentalAdvisory = reverseMapped.ParentalAdvisory,
                    StandardSource = reverseMapped.Source,
                    StationTrackIndex = stationTrackIndex,
                });
                stationTrackIndex++;
            }
            return tracks;
        }

        /// <summary>
        /// Album and artist id become null when TakenFrom or Performers is null. Only the first
        /// performer's id is kept, and a missing Duration becomes 0.
        /// </summary>
        protected IEnumerable<RadioTrack> ConvertToRadioTracks(IEnumerable<Product> offlineTracks, bool isHighQuality)
        {
            var tracks = new List<RadioTrack>();
            int stationTrackIndex = 0;
            foreach (var offlineTrack in offlineTracks)
            {
                tracks.Add(new RadioTrack()
                {
                    AlbumName = offlineTrack.TakenFrom != null ? offlineTrack.TakenFrom.Name : null,
                    ArtistId = offlineTrack.Performers != null ? offlineTrack.Performers.Select(p => p.Id).FirstOrDefault() : null,
                    ArtistName = offlineTrack.ArtistName,
                    Artwork = offlineTrack.Thumb200Uri,
                    Duration = offlineTrack.Duration.GetValueOrDefault(),
                    HighQualitySource = isHighQuality ? offlineTrack.HighQualitySource : null,
                    Id = offlineTrack.Id,
                    Name = offlineTrack.Name,
                    ParentalAdvisory = offlineTrack.ParentalAdvisory,
                    StandardSource = offlineTrack.StandardSource,
                    StationTrackIndex = stationTrackIndex,
                });
                stationTrackIndex++;
            }
            return tracks;
        }

        /// <summary>
        /// Play indexes continue after the highest one already stored for this instance. If the
        /// maximum is 9 the new tracks get 10, 11 and so on; with no stored tracks they start at 0.
        /// Tracks with a null StandardSource are skipped without consuming an index, so for three
        /// tracks where the middle one has no source, the stored tracks get 10 and 11. The return
        /// value counts stored tracks, so it can be lower than the input count.
        /// </summary>
        protected int EnqueueRadioTracks(IEnumerable<RadioTrack> sourceRadioTracks, bool highQuality)
        {
            var maxPlayIndex = DataRepository.GetMaxPlayIndex(RadioInstanceId);
            int playIndex = maxPlayIndex.HasValue ? maxPlayIndex.Value + 1 : 0;

            var radioTracks = new List<IRadioTrackData>();
            foreach (var track in sourceRadioTracks)
            {
                // The check is on StandardSource even in high-quality mode, where that value is
                // not what gets stored.
                if (track.StandardSource != null)
                {
                    radioTracks.Add(new RadioTrackData
                    {
                        RadioInstanceId = RadioInstanceId,
                        Name = track.Name,
                        AlbumName = track.AlbumName,
                        ArtistName = track.ArtistName,
                        Artwork = track.Artwork,
                        EntityId = track.Id,
                        Duration = track.Duration,
                        Source = highQuality ? null : track.StandardSource,
                        HighQualitySource = highQuality ? track.HighQualitySource : null,
                        PlayIndex = playIndex,
                        ParentalAdvisory = track.ParentalAdvisory
                    });

                    playIndex++;
                }
            }
            // The whole batch is passed in one Add call, even when it is empty.
            DataRepository.Add(radioTracks);

            return radioTracks.Count;
        }

        /// <summary>
        /// The guard makes only the first call per initialisation cycle act. Unintialised is
        /// promoted to StationFetched before subscribers run, so handlers already see the updated
        /// status.
        /// </summary>
        protected void OnInitialised()
        {
            if (!IsInitialised)
            {
                IsInitialised = true;

                if (InitialisationStatus == RadioInitialisationStatus.Unintialised)
                {
                    InitialisationStatus = RadioInitialisationStatus.StationFetched;
                }

                RadioDebug.WriteLine(DebugPlayState.RadioStationInitialised, GetType());
                
                // The null check covers the case where no handler is attached.
                if (Initialised != null)
                {
                    Initialised(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// This copies RadioInstanceId as well, which is how the playback-mode constructor path
        /// gets its instance id.
        /// </summary>
        protected void SetDataProviderProperties(IRadioStationData radioStationData)
        {
            RadioInstanceId = radioStationData.RadioInstanceId;
            PlaybackMode = radioStationData.PlaybackMode;
            Name = radioStationData.Name;
            Artwork200x200 = radioStationData.Artwork200x200;
            DateRefreshed = radioStationData.DateRefreshed;
            ParentalAdvisory = radioStationData.ParentalAdvisory;
        }

        /// <summary>
        /// The stored station is stamped with the current UTC time and the service's
        /// parental-advisory flag, written back, and then copied onto this provider's properties so
        /// they match the store.
        /// </summary>
        protected virtual void UpdateRadioStation(IRadioStation radioStation, int tracksRequested)
        {
            var radioStationData = RadioStationData;
            radioStationData.DateRefreshed = DateTime.UtcNow;
            radioStationData.ParentalAdvisory = radioStation.ParentalAdvisory;
            DataRepository.Update(radioStationData);
            SetDataProviderProperties(radioStationData);
        }

        /// <summary>
        /// This throws if the repository has no station for the id. Otherwise it loads the
        /// station's name, artwork, mode and flags onto this object.
        /// </summary>
        private void EnsureDataContextExists(string radioInstanceId)
        {
            var radioStationData = DataRepository.FetchRadioStation(radioInstanceId);
            if (radioStationData == null)
            {
                throw new InvalidOperationException(String.Format("Invalid radio instance id, no radio context exists. {0}", radioInstanceId));
            }
            SetDataProviderProperties(radioStationData);
        }
    }
}

/*
 * Builds and feeds a preview radio station that plays full-length clips. Construction either
 * reuses a stored station matched by clip entity id and playback mode, or inserts a new station
 * record plus the request data that later fetches read back by RadioInstanceId. Initialise and
 * RequestRadioStationTracksHook read that request data and start a background fetch. The fetch
 * acquires the product for streaming with the device IMEI, maps the returned products to tracks,
 * appends them after the highest stored play index, and then signals initialisation. The
 * repository, reached through the base class, is the state these steps share.
 */
namespace Nokia.Media.MusicClient.Models.Radio.Data
{
    using Nokia.Music.Private;
    using Nokia.Music.Features.Extensions;
    using Nokia.Media.AudioAgent.Core;
    using Nokia.Media.AudioAgent.Core.Data.Interfaces;
    using Nokia.Media.AudioAgent.Core.Data.Types;
    using Nokia.Media.AudioAgent.Core.Debugging;
    using Nokia.Media.AudioAgent.Core.Extensions;
    using Nokia.Media.MusicClient.Models.Device;
    using Nokia.Media.MusicClient.Models.Premium;
    using Nokia.Media.MusicClient.Models.Radio.FullLengthClip;
    using Nokia.Media.MusicClient.Models.Radio.Preview;
    using Nokia.Music.Types;
    using Nokia.Service.Media.Types.Nmu;
    using Nokia.Music;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading.Tasks;
    using System.Linq;
    using Nokia.Music.Private.Types.Acquire;
    using Nokia.Service.Media.Types.Radio;
    using Nokia.Media.MusicClient.Models.Account;
    using Nokia.Media.MusicClient.Translations;
    using Nokia.Utilities.Culture;

    /// <summary>
    /// The radio data provider for full length preview clips.
    /// </summary>
    public class PreviewRadioDataProvider : RadioDataProviderBase<IPreviewRadioStation>
    {
        #region Constants

        private const string SkipExpiryKeyFormat = "SkipExpiry{0}";

        private const int SkipExpiryMinutes = 400;

        #endregion Constants

        #region Fields

        private readonly IDeviceEntitlements _deviceEntitlements; 
        
        private readonly IPreviewRadioImageProvider _imageProvider;

        private readonly ISignInManager _signInManager;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Loads or creates the station from clipStation. The image provider is assigned before
        /// LoadOrCreateDataContext runs because CreateDataContext reads it to resolve the cached
        /// artwork URI. A null sign-in manager, entitlements, image provider or clip station throws
        /// ArgumentNullException before anything is stored.
        /// </summary>
        public PreviewRadioDataProvider(
            IMusicClientFactory musicClientFactory,
            IApplicationCulture applicationCulture,
            IRadioDataRepository radioDataRepository,
            RadioPlaybackMode playbackMode,
            ISignInManager signInManager,
            IDeviceEntitlements deviceEntitlements,
            IPreviewRadioImageProvider previewRadioImageProvider,
            IFullLengthClipStation clipStation)
            : base(musicClientFactory, applicationCulture, radioDataRepository, playbackMode)
        {
            if (signInManager == null)
            {
                throw new ArgumentNullException("signInManager");
            }
            _signInManager = signInManager;

            if (deviceEntitlements == null)
            {
                throw new ArgumentNullException("deviceEntitlements");
            }
            this._deviceEntitlements = deviceEntitlements;

            if (previewRadioImageProvider == null)
            {
                throw new ArgumentNullException("previewRadioImageProvider");
            }
            _imageProvider = previewRadioImageProvider;

            if (clipStation == null)
            {
                throw new ArgumentNullException("clipStation");
            }

            LoadOrCreateDataContext(clipStation, playbackMode);
        }

        /// <summary>
        /// Ctor to load up a preview radio data provider with an existing radio instance id.
        /// </summary>
        /// <param name="musicClientFactory">
        /// The music Client Factory.
        /// </param>
        /// <param name="applicationCulture">
        /// The application Culture.
        /// </param>
        /// <param name="radioDataRepository">
        /// The radio Data Repository.
        /// </param>
        /// <param name="radioInstanceId">
        /// The radio Instance Id.
        /// </param>
        /// <param name="signInManager">
        /// The sign In Manager.
        /// </param>
        /// <param name="deviceEntitlements">
        /// The device Entitlements.
        /// </param>
        public PreviewRadioDataProvider(
            IMusicClientFactory musicClientFactory,
            IApplicationCulture applicationCulture,
            IRadioDataRepository radioDataRepository,
            string radioInstanceId,
            ISignInManager signInManager,
            IDeviceEntitlements deviceEntitlements)
            : base(musicClientFactory, applicationCulture, radioDataRepository, radioInstanceId)
        {
            // This constructor binds to an existing instance id through the base class and leaves
            // the image provider unassigned; only CreateDataContext reads it, and that runs only
            // from the other constructor.
            if (signInManager == null)
            {
                throw new ArgumentNullException("signInManager");
            }
            _signInManager = signInManager;

            if (deviceEntitlements == null)
            {
                throw new ArgumentNullException("deviceEntitlements");
            }
            this._deviceEntitlements = deviceEntitlements;
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Always reports FullLengthClip, whichever constructor built the provider.
        /// </summary>
        public override RadioDataMode RadioDataMode
        {
            get
            {
                return RadioDataMode.FullLengthClip;
            }
        }

        #endregion Public Properties

        #region Public Methods and Operators

        /// <summary>
        /// On a station that is not yet initialised, stored tracks for this instance are deleted
        /// and a background fetch starts; OnInitialised is raised later from that fetch, and only
        /// if it succeeds. Any other status raises OnInitialised at once, on the calling thread.
        /// </summary>
        public override void Initialise(RadioDataRequestSettings settings)
        {
            if (InitialisationStatus == RadioInitialisationStatus.NotInitialised)
            {
                //// clear down tracks in the shared media library
                DataRepository.DeleteTracks(RadioInstanceId);

                // Reads the request data that CreateDataContext inserted under the same
                // RadioInstanceId.
                var requestData = DataRepository.FetchPreviewRadioRequestData(RadioInstanceId);
                this.GetRadioStationTracks(requestData);
                // Returns without signalling, because GetRadioStationTracks comes back before the
                // fetch finishes.
                return;
            }
            else
            {
                this.OnInitialised();
            }
        }

        /// <summary>
        /// <see cref="IRadioDataProvider"/>
        /// </summary>
        public override async Task RequestRadioStationTracksHook()
        {
            // Fetches the next batch the same way as Initialise, but keeps the stored tracks, so
            // new ones are appended after the current highest play index.
            IPreviewRadioRequestData requestData = DataRepository.FetchPreviewRadioRequestData(RadioInstanceId);
            this.GetRadioStationTracks(requestData);
        }

        /// <summary>
        /// Appends playable tracks to the repository with consecutive play indexes that continue
        /// after the highest index already stored, and returns how many were added. Tracks with no
        /// StandardSource are skipped and take no index. If the highest stored index is 4 and three
        /// tracks arrive with the middle one lacking a source, the other two get 5 and 6 and the
        /// result is 2. With no stored tracks, numbering starts at 0.
        /// </summary>
        protected int EnqueueRadioTracks(IEnumerable<FullLengthPreviewTrack> sourceRadioTracks)
        {
            //// Use max play index as offset
            var maxPlayIndex = DataRepository.GetMaxPlayIndex(RadioInstanceId);
            int offsetPlayIndex = maxPlayIndex.HasValue ? maxPlayIndex.Value + 1 : 0;

            // Fetched once before the loop so that every track takes the station's 200x200 artwork
            // rather than its own.
            var radioStation = DataRepository.FetchRadioStation(this.RadioInstanceId);

            List<IRadioTrackData> radioTrackDataList = new List<IRadioTrackData>();
            foreach (var sourceRadioTrack in sourceRadioTracks)
            {
                if (sourceRadioTrack.StandardSource == null)
                {
                    continue;
                }

                radioTrackDataList.Add(new RadioTrackData
                {
                    RadioInstanceId = this.RadioInstanceId,
                    Name = sourceRadioTrack.Name,
                    AlbumName = sourceRadioTrack.AlbumName,
                    ArtistName = sourceRadioTrack.ArtistName,
                    ArtistId = sourceRadioTrack.ArtistId,
                    Artwork = new Uri(radioStation.Artwork200x200, UriKind.RelativeOrAbsolute),
                    EntityId = sourceRadioTrack.Id,
                    Duration = sourceRadioTrack.Duration,
                    Source = sourceRadioTrack.StandardSource,
                    PlayIndex = offsetPlayIndex
                });

                offsetPlayIndex++;
            }

            // All tracks go to the repository in one call after the loop; empty input passes an
            // empty list and returns 0.
            DataRepository.Add(radioTrackDataList);

            return radioTrackDataList.Count;
        }

        #endregion Public Methods and Operators

        #region Methods

        /// <summary>
        /// Creates a station record with a new GUID as RadioInstanceId, the cached artwork URI and
        /// the clip's start play index, and inserts it. It then inserts request data under the same
        /// id, so Initialise and RequestRadioStationTracksHook can later find the entity id,
        /// territory and initial play index. SetDataProviderProperties runs last, after both
        /// records are stored.
        /// </summary>
        private void CreateDataContext(IFullLengthClipStation clipStation, RadioPlaybackMode playbackMode)
        {
            var dataProviderProperties = new RadioStationData();
            dataProviderProperties.RadioInstanceId = System.Guid.NewGuid().ToString();
            dataProviderProperties.InitialisationStatus = RadioInitialisationStatus.NotInitialised;
            dataProviderProperties.PlaybackMode = playbackMode;
            dataProviderProperties.Name = Resource.PreviewRadioStationName;
            dataProviderProperties.Artwork200x200 = _imageProvider.GetCachedImageUri(clipStation.Artwork);
            dataProviderProperties.PlayIndex = clipStation.PlayIndex;
            dataProviderProperties.LastListenedDate = null;
            dataProviderProperties.DateRefreshed = DateTime.UtcNow;

            dataProviderProperties.TracksRemaining = Int32.MaxValue;

            dataProviderProperties.MvhNewListUpdated = false;
            dataProviderProperties.RadioType = RadioProviderType.PreviewList;

            DataRepository.Insert(dataProviderProperties);

            var requestData = new PreviewRadioRequestData()
            {
                EntityId = clipStation.EntityId,
                RadioInstanceId = dataProviderProperties.RadioInstanceId,
                Territory = this.ApplicationCulture.Territory,
                InitialPlayIndex = clipStation.PlayIndex,
                RadioType = RadioProviderType.PreviewList
            };

            DataRepository.Insert(requestData);
            this.SetDataProviderProperties(dataProviderProperties);
        }

        /// <summary>
        /// Starts GetRadioStationTracksCore on the thread pool and returns without waiting, so
        /// callers continue before any tracks are stored.
        /// </summary>
        private void GetRadioStationTracks(IPreviewRadioRequestData requestData)
        {
            Task.Run(async () =>
            {
                await this.GetRadioStationTracksCore(requestData).ConfigureAwait(false);
            });
        }

        /// <summary>
        /// Requests a single product, the station's entity id, for streaming with the device IMEI.
        /// On success each returned product is mapped to a track and the tracks are enqueued.
        /// </summary>
        private async Task GetRadioStationTracksCore(IPreviewRadioRequestData requestData)
        {
            var client = this.MusicClientFactory.Create();

            var response = await client.AcquireProductForStreamingAsync(
                new List<string>() { requestData.EntityId }, this._deviceEntitlements.Entitlements.Imei)
                .ConfigureAwait(false);

            // On a failed response nothing is stored and initialisation is not signalled; the
            // in-progress flag is cleared either way, so a later request can run.
            if (response.Succeeded)
            {
                var products = response.Result.Products;
                // Artist name and id come from the first performer, or null when there is none; a
                // missing duration becomes 0.
                var tracks = products.Select(t => new FullLengthPreviewTrack()
                {
                    Id = t.Id,
                    StandardSource = t.StandardSource,
                    AlbumName = t.TakenFrom.Name,
                    ArtistName = t.Performers.AnySafe() ? t.Performers[0].Name : null,
                    ArtistId = t.Performers.AnySafe() ? t.Performers[0].Id : null,
                    Duration = !t.Duration.HasValue ? 0 : t.Duration.Value,
                    Name = t.Name,
                    Artwork = t.Thumb120Uri
                })
                .ToList();

                // Tracks are stored before OnInitialised, so listeners already find them in the
                // repository when notified.
                this.EnqueueRadioTracks(tracks);
                this.OnInitialised();
            }

            this.RequestRadioTracksInProgress = false;
        }

        /// <summary>
        /// A stored station matching the clip entity id and playback mode is reused after its play
        /// index is aligned with the clip; otherwise a new station and its request data are
        /// created.
        /// </summary>
        private void LoadOrCreateDataContext(IFullLengthClipStation clipStation, RadioPlaybackMode playbackMode)
        {
            var dataProviderProperties = DataRepository.FetchPreviewRadioStationByRequestParams(clipStation.EntityId, playbackMode);

            if (dataProviderProperties != null)
            {
                this.ResetPlayIndex(dataProviderProperties, clipStation);

                this.SetDataProviderProperties(dataProviderProperties);
            }
            else
            {
                this.CreateDataContext(clipStation, playbackMode);
            }
        }

        /// <summary>
        /// Writes to the repository only when the indexes differ. A stored index of 3 and a clip
        /// index of 7 updates the record to 7, while equal values cause no write.
        /// </summary>
        private void ResetPlayIndex(IRadioStationData radioStationData, IFullLengthClipStation clipStation)
        {
            //// Update play index if the start position is changed in clip list
            if (radioStationData.PlayIndex != clipStation.PlayIndex)
            {
                radioStationData.PlayIndex = clipStation.PlayIndex;
                this.DataRepository.Update(radioStationData);
            }
        }

        #endregion Methods
    }
}

namespace Nokia.Media.MusicClient.Models.Radio.Data
{
    using System;
    using Nokia.Media.AudioAgent.Core;
    using Nokia.Media.AudioAgent.Core.Data.Interfaces;
    using Nokia.Media.AudioAgent.Core.Data.Types;

    /// <summary>
    /// Abstract base class for all radio data contexts.
    /// </summary>
    public abstract class RadioContextBase : IRadioContext, IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the RadioContextBase class.
        /// </summary>
        /// <param name="dataProvider">The data provider.</param>
        /// <param name="dataRepository">The data repository.</param>
        /// <param name="createdDate">The created date.</param>
        protected RadioContextBase(IRadioDataProvider dataProvider, IRadioDataRepository dataRepository, DateTime createdDate)
        {
            if (dataProvider == null)
            {
                throw new ArgumentNullException("dataProvider");
            }

            this.DataProvider = dataProvider;

            if (dataRepository == null)
            {
                throw new ArgumentNullException("dataRepository");
            }

            this.DataRepository = dataRepository;

            // Every context needs a non-empty instance id, which is used to fetch station data
            // from the repository.
            if (string.IsNullOrEmpty(dataProvider.RadioInstanceId))
            {
                throw new InvalidOperationException("Invalid data context provided by DataProvider.");
            }

            this.CreatedDate = createdDate;

            // The id is copied once here, so repository lookups keep using this value for the life
            // of the instance.
            this.RadioInstanceId = this.DataProvider.RadioInstanceId;

            // These handlers keep this instance reachable from the provider until Dispose removes
            // them.
            this.DataProvider.Initialised += this.OnDataProviderInitialised;
            this.DataProvider.Error += this.DataProviderError;
        }

        /// <summary>
        /// Error event.
        /// </summary>
        public event EventHandler<RadioErrorEventArgs> Error;

        /// <summary>
        /// Initialised event.
        /// </summary>
        public event EventHandler<EventArgs> Initialised;

        /// <summary>
        /// Gets the 200x200 artwork string.
        /// </summary>
        public string Artwork200x200
        {
            get
            {
                return this.DataProvider.Artwork200x200;
            }
        }

        /// <summary>
        /// Gets the created date.
        /// </summary>
        public DateTime CreatedDate { get; private set; }

        /// <summary>
        /// Gets the meta data cache expiry duration.
        /// </summary>
        public abstract TimeSpan MetaDataCacheExpiry { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is expired.
        /// </summary>
        public bool IsExpired
        {
            get
            {
                // Expiry is the last refresh time plus the subclass's cache duration. For example,
                // refreshed at 10:00 with a 1 hour expiry gives 11:00. DateTime.CompareTo ignores
                // Kind, so DateRefreshed is compared as if it were UTC.
                DateTime dateExpires = this.DataProvider.DateRefreshed.Add(this.MetaDataCacheExpiry);

                // Strictly earlier counts as expired, so at exactly 11:00 the context is still
                // current and from 11:00:01 it is expired.
                return dateExpires.CompareTo(DateTime.UtcNow) < 0;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is initialised.
        /// </summary>
        public bool IsInitialised { get; protected set; }

        /// <summary>
        /// Gets or sets a value indicating whether [MVH new list updated].
        /// </summary>
        public bool MvhNewListUpdated
        {
            get
            {
                return this.DataProvider.MvhNewListUpdated;
            }

            set
            {
                // Each set fetches fresh station data from the repository and saves it back. If no
                // record exists for RadioInstanceId, this throws InvalidOperationException. The
                // getter reads from the data provider instead.
                IRadioStationData data = this.RadioStationData;

                data.MvhNewListUpdated = value;

                this.DataRepository.Update(data);
            }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            get
            {
                return this.DataProvider.Name;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has parental advisory.
        /// </summary>
        public bool ParentalAdvisory
        {
            get
            {
                return this.DataProvider.ParentalAdvisory;
            }
        }

        /// <summary>
        /// Gets the radio playback mode.
        /// </summary>
        public abstract RadioPlaybackMode RadioPlaybackMode { get; }

        /// <summary>
        /// Gets the playback initialisation status.
        /// </summary>
        public RadioInitialisationStatus PlaybackInitialisationStatus
        {
            get
            {
                return this.DataProvider.InitialisationStatus;
            }
        }

        /// <summary>
        /// Gets the radio data mode.
        /// </summary>
        public RadioDataMode RadioDataMode
        {
            get
            {
                return this.DataProvider.RadioDataMode;
            }
        }

        /// <summary>
        /// Gets the track request threshold.
        /// </summary>
        public abstract int TrackRequestThreshold { get; }

        /// <summary>
        /// Gets the radio instance unique identifier.
        /// </summary>
        public string RadioInstanceId { get; private set; }

        /// <summary>
        /// Gets or sets the data provider for this instance.
        /// </summary>
        protected IRadioDataProvider DataProvider { get; private set; }

        /// <summary>
        /// Gets the data repository.
        /// </summary>
        protected IRadioDataRepository DataRepository { get; private set; }

        /// <summary>
        /// Gets the radio station data.
        /// </summary>
        protected IRadioStationData RadioStationData
        {
            get
            {
                IRadioStationData data = this.DataRepository.FetchRadioStation(this.RadioInstanceId);
                // A missing station is an error, so callers never receive null.
                if (data == null)
                {
                    throw new InvalidOperationException(string.Format("Unable to fetch radio station data for {0}", this.RadioInstanceId));
                }

                return data;
            }
        }

        /// <summary>
        /// Dispose method for this instance.
        /// </summary>
        public void Dispose()
        {
            this.DataProvider.Initialised -= this.OnDataProviderInitialised;
            this.DataProvider.Error -= this.DataProviderError;
            // After this, only EnsureTracksExist tolerates the missing provider. Members that read
            // DataProvider throw NullReferenceException.
            this.DataProvider = null;
        }

        /// <summary>
        /// Deletes the radio station.
        /// </summary>
        public abstract void Delete();

        /// <summary>
        /// Initialises the radio station.
        /// </summary>
        public abstract void Initialise();

        /// <summary>
        /// Reinitializes the radio station.
        /// </summary>
        /// <param name="highQuality">Specify if high quality required.</param>
        public abstract void ReInitialise(bool? highQuality);

        /// <summary>
        /// Checks the number of tracks that remain and requests more tracks if the threshold has been reached.
        /// </summary>
        public virtual void EnsureTracksExist()
        {
            // Are we below the track threshold and with no request in progress?
            if (this.TrackRequestThreshold > 0
                && this.DataProvider != null
                && this.DataProvider.TracksRemaining <= this.TrackRequestThreshold
                && this.DataProvider.RequestRadioTracksInProgress == false)
            {
                // A threshold of zero or less turns requests off. Because the test is
                // less-or-equal, a threshold of 5 fires with 5 tracks left. The in-progress check
                // stops duplicate requests while one is pending. The null check makes this a no-op
                // after Dispose.
                this.DataProvider.RequestRadioStationTracks();
            }
        }

        /// <summary>
        /// Gets the request settings.
        /// </summary>
        /// <returns>Request settings.</returns>
        protected abstract RadioDataRequestSettings GetRequestSettings();

        /// <summary>
        /// Signal that initialisation is complete.
        /// </summary>
        protected void InitialisationComplete()
        {
            if (this.Initialised != null)
            {
                // Raised every time the provider reports initialisation, even if it has done so
                // before. IsInitialised is not changed here.
                this.Initialised(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Occurs when the Data Provider initialises.
        /// </summary>
        /// <param name="sender">The data provider.</param>
        /// <param name="e">The event arguments.</param>
        protected virtual void OnDataProviderInitialised(object sender, EventArgs e)
        {
            // update the initialisation status after it has been generated
            if (this.DataProvider.InitialisationStatus != RadioInitialisationStatus.Initialised)
            {
                // Only writes the status when it differs, so a repeated provider notification does
                // not set it again.
                this.DataProvider.InitialisationStatus = RadioInitialisationStatus.Initialised;
            }

            // initialisation is complete
            this.InitialisationComplete();
        }

        private void DataProviderError(object sender, RadioErrorEventArgs eventArgs)
        {
            // Relay the error with an alternate sender
            if (this.Error != null)
            {
                // Subscribers see this context as the sender rather than the provider, and the
                // original error arguments are passed through unchanged.
                this.Error(this, eventArgs);
            }
        }
    }
}

namespace Nokia.Media.MusicClient.Models.Radio.Data
{
    using System;
    using Nokia.Media.AudioAgent.Core;
    using Nokia.Media.AudioAgent.Core.Data;
    using Nokia.Media.AudioAgent.Core.Data.Interfaces;

    /// <summary>
    /// Preview mode is used to video record radio scenario.
    /// </summary>
    /// <remarks>
    /// This is a similar implementation to AudioAgent.RadioContext
    /// </remarks>
    public sealed class PreviewRadioContext : RadioContextBase
    {
        /// <summary>
        /// Initializes a new instance of the PreviewRadioContext class.
        /// </summary>
        /// <param name="dataProvider">A data provider.</param>
        /// <param name="dataRepository">A data repository.</param>
        /// <param name="createdDate">The date the radio context should be created.</param>
        public PreviewRadioContext(
            IRadioDataProvider dataProvider, IRadioDataRepository dataRepository, DateTime createdDate)
            : base(dataProvider, dataRepository, createdDate)
        {
        }

        /// <summary>
        /// Gets the cache expiry on the metadata.
        /// </summary>
        public override TimeSpan MetaDataCacheExpiry
        {
            get
            {
                // A long metadata cache lifetime, 400 minutes (6 h 40 min), so preview metadata is
                // not refetched during a recording session.
                return TimeSpan.FromMinutes(400);
            }
        }

        /// <summary>
        /// Gets the current PlaybackMode.
        /// </summary>
        public override RadioPlaybackMode RadioPlaybackMode
        {
            get
            {
                return RadioPlaybackMode.Preview;
            }
        }

        /// <summary>
        /// Gets the threshold remaining in the queue to request more items.
        /// </summary>
        public override int TrackRequestThreshold
        {
            get
            {
                // -1 is the preview sentinel, used in place of a real remaining-queue threshold
                // for requesting more tracks.
                return -1;
            }
        }

        /// <summary>
        /// Call to delete the radio station.
        /// </summary>
        public override void Delete()
        {
        }

        /// <summary>
        /// Call to initialise the radio station.
        /// </summary>
        public override void Initialise()
        {
            // Initialise may run only once per instance; calling it again throws rather than
            // restarting.
            if (this.IsInitialised)
            {
                throw new InvalidOperationException("RadioContext is already initialised.");
            }

            // An expired context forces the provider back to Uninitialised so that Initialise
            // below refetches instead of reusing stale data.
            if (this.IsExpired) // reset initialisation status
            {
                this.DataProvider.InitialisationStatus = RadioInitialisationStatus.Uninitialised;
            }

            // The flag is set before the provider call, so if the provider throws, a retry still
            // hits the already-initialised check.
            this.IsInitialised = true;
            this.DataProvider.Initialise(this.GetRequestSettings());
        }

        /// <summary>
        /// Reinitialize the radio station.
        /// </summary>
        /// <param name="highQuality">A bool indicating if high quality audio is desired.</param>
        public override void ReInitialise(bool? highQuality)
        {
            // Reinitialising needs the provider's own status to be Initialised, not just this
            // context's flag; the highQuality argument is not used.
            if (this.DataProvider.InitialisationStatus != RadioInitialisationStatus.Initialised)
            {
                throw new InvalidOperationException("Cannot refresh radio station track list unless it is already initialised.");
            }

            // The status is reset first so the provider treats the following Reinitialise as a
            // fresh load.
            this.DataProvider.InitialisationStatus = RadioInitialisationStatus.Uninitialised;
            this.DataProvider.Reinitialise(this.GetRequestSettings());
        }

        /// <summary>
        /// Gets the request settings for this radio.
        /// </summary>
        /// <returns>The request settings.</returns>
        protected override RadioDataRequestSettings GetRequestSettings()
        {
            // A TrackRequestCount of -1 matches the -1 threshold above, and is the value this
            // preview mode passes in place of a real track count.
            return new RadioDataRequestSettings()
            {
                TrackRequestCount = -1
            };
        }
    }
}

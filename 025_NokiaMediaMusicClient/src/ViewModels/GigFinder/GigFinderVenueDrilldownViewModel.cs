/*
 * Shows the gigs at one venue. Initialise rebuilds the Venue from a venue id through
 * GigSearchNavigation. If that succeeds, it resets the state and starts loading; otherwise it
 * reports error "GFV_001" and goes back. A failed restore is logged through ClientLogger and
 * leaves CurrentVenue null, which Initialise treats as the error case. CreateApiCommand asks the
 * API for up to 100 gigs at the current venue and sends the coordinate when it is known.
 */
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Music;
using Nokia.Music.Private.Types.Gigs;
using Nokia.Utilities.Phone.Location;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Nokia.Media.MusicClient.ViewModels.GigFinder
{
    public sealed class GigFinderVenueDrilldownViewModel : GigFinderListViewModelBase
    {
        #region Fields

        private Venue _currentVenue;

        #endregion

        #region Constructor

        public GigFinderVenueDrilldownViewModel()
        {
            ShowGigsWhenLocationOff = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set by injection. RestoreVenue uses it to log venue-restore failures.
        /// </summary>
        [Inject]
        public IMusicClientLogger ClientLogger { get; set; }

        public Venue CurrentVenue
        {
            get
            {
                return this._currentVenue;
            }
            private set
            {
                // Identity is compared by reference, so only assigning a different instance raises
                // the notification; assigning null over null raises nothing.
                if (!ReferenceEquals(this._currentVenue, value))
                {
                    this._currentVenue = value;
                    RaisePropertyChanged("CurrentVenue");
                }
            }
        }

        #endregion

        protected override bool IgnoreGeoLocatorState
        {
            get
            {
                return true;
            }
        }

        #region Public

        public async void Initialise(string venueId)
        {
            // RestoreVenue never throws out of this call; it reports failure by leaving
            // CurrentVenue null.
            this.RestoreVenue(venueId);

            if (this.CurrentVenue != null)
            {
                this.ResetState();
                await this.BeginLoadDataAsync();
            }
            else
            {
                this.UnexpectedErrorGoBack("GFV_001");
            }
        }

        #endregion

        #region Protected

        protected override async Task CreateApiCommand(ICoordinate coordinate)
        {
            IMusicClient musicClient = this.MusicApiFactory.Create();

            // When the coordinate is null or unknown, 0.0, 0.0 is sent instead, so the venue query
            // still runs without a position.
            double longitude = 0.0;
            double latitude = 0.0;

            if (coordinate != null && !coordinate.IsUnknown)
            {
                longitude = coordinate.Longitude;
                latitude = coordinate.Latitude;
            }

            // CurrentVenue is dereferenced here; Initialise starts a load only after a venue has
            // been restored.
            ListResponse<Gig> gigResponse =
                await
                    musicClient.GetGigsByVenueAsync(
                        latitude,
                        longitude,
                        this.CurrentVenue.Id,
                        100);

            if (gigResponse != null)
            {
                this.OnGigsCommandCompleted(gigResponse);
            }
        }

        #endregion

        #region Private

        private void RestoreVenue(string venueId)
        {
            try
            {
                this.CurrentVenue = GigSearchNavigation.RestoreVenue(venueId);
            }
            catch (Exception exc)
            {
                this.ClientLogger.LogAsync(
                    exc,
                    ClientLogCategory.TechnicalException,
                    false,
                    new KeyValuePair<string, string>("note", "Current venue restoration failed."),
                    new KeyValuePair<string, string>("VenueId", venueId));
                this.CurrentVenue = null;
            }
        }

        #endregion
    }
}

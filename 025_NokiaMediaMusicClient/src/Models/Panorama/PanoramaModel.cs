using System;
using System.Net;
using System.Threading.Tasks;
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Music;
using Nokia.Music.Private;
using Nokia.Music.Private.Views;
using Nokia.Utilities.Culture;
using Nokia.Utilities.Phone.Device;

namespace Nokia.Media.MusicClient.Models.Panorama
{
    /// <summary>
    /// Model of the panorama.
    /// </summary>
    public class PanoramaModel : IPanoramaModel
    {
        #region Fields

        private readonly IApplicationCulture _applicationCulture;
        private readonly IDeviceIdentifiers _deviceIdentifiers;
        private HomeView _homeView;
        private string _lastFetchedTerritory;

        #endregion

        /// <summary>
        /// Initialises a new instance of the <see cref="PanoramaModel"/> class.
        /// </summary>
        /// <param name="applicationCulture">The ApplicationCulture object to use when fetching the HomeView.</param>
        /// <param name="deviceIdentifiers">The device identifiers.</param>
        public PanoramaModel(IApplicationCulture applicationCulture, IDeviceIdentifiers deviceIdentifiers)
        {
            this._applicationCulture = applicationCulture;
            this._deviceIdentifiers = deviceIdentifiers;
        }

        #region Events

        /// <summary>
        /// Occurs when the HomeView is being fetched.
        /// </summary>
        public event EventHandler HomeViewBeingFetched;

        /// <summary>
        /// Occurs when the HomeView has been fetched.
        /// </summary>
        public event EventHandler<PanoramaEventArgs> HomeViewFetched;

        #endregion


        /// <summary>
        /// Gets or sets the music client analytics.
        /// </summary>
        /// <value>
        /// The music client analytics.
        /// </value>
        [Inject]
        public IMusicClientAnalytics MusicClientAnalytics { private get; set; }

        /// <summary>
        ///         Gets or sets the music client factory.
        /// </summary>
        /// <value>
        /// The music client factory.
        /// </value>
        [Inject]
        public IMusicClientFactory MusicClientFactory { private get; set; }

        #region Public methods

        /// <summary>
        /// Fetches the HomeView.
        /// </summary>
        /// <returns>A Task object.</returns>
        public async Task FetchHomeViewAsync()
        {
            // A repeat call for the same territory replays the cached HomeView with status OK
            // instead of refetching. The comparison ignores case, and two null territories also
            // count as a match.
            if (string.Compare(_lastFetchedTerritory, this._applicationCulture.Territory, StringComparison.OrdinalIgnoreCase)
                == 0)
            {
                this.OnHomeViewFetched(new PanoramaEventArgs { ErrorStatus = HttpStatusCode.OK, HomeView = this._homeView});
                return;
            }

            // The territory is recorded before the request completes and cleared again if the
            // fetch fails, so a repeat call after a failure fetches again.
            _lastFetchedTerritory = this._applicationCulture.Territory;

            // Listeners hear about the fetch before the await, so a loading state can show while
            // the request is in flight.
            this.OnHomeViewBeingFetched(EventArgs.Empty);


            await LoadHomeViewAsync();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds a fresh HomeView that carries the device identifiers and hands it to the client.
        /// Every outcome, success or failure, ends in exactly one HomeViewFetched event.
        /// </summary>
        private async Task LoadHomeViewAsync()
        {
            IMusicClient client = MusicClientFactory.Create();

            // Needed to insert HomeView with proper payment settings into cache.
            this._homeView = new HomeView();
            // An empty MCC or MNC, or the value "0", is left unset on the request rather than
            // sent.
            if (!string.IsNullOrWhiteSpace(this._deviceIdentifiers.Mcc) && this._deviceIdentifiers.Mcc != "0")
            {
                this._homeView.Mcc = this._deviceIdentifiers.Mcc;
            }
            if (!string.IsNullOrWhiteSpace(this._deviceIdentifiers.Mnc) && this._deviceIdentifiers.Mnc != "0")
            {
                this._homeView.Mnc = this._deviceIdentifiers.Mnc;
            }
            if (!string.IsNullOrWhiteSpace(this._deviceIdentifiers.Model))
            {
                this._homeView.Model = this._deviceIdentifiers.Model;
            }
            if (!string.IsNullOrWhiteSpace(this._deviceIdentifiers.Manufacturer))
            {
                this._homeView.Manufacturer = this._deviceIdentifiers.Manufacturer;
            }


            // On success the event carries the response's HomeView: the client fills the request
            // object in place and returns it, so _homeView holds the fetched view too.
            Response<HomeView> request = await client.GetHomeViewAsync(this._homeView);
            if (request.Succeeded)
            {
                HomeView homeView = request.Result;
                // ErrorStatus is not set here, so it keeps the default from PanoramaEventArgs.
                this.OnHomeViewFetched(new PanoramaEventArgs { HomeView = homeView});
            }
            else
            {
                _lastFetchedTerritory = null;
                // Any failure that is not recognised below is reported as ServiceUnavailable.
                HttpStatusCode errorCode = HttpStatusCode.ServiceUnavailable;
                if (request.Error is NetworkUnavailableException)
                {
                    // 602 and 607 fall outside the standard HTTP range, so listeners can tell
                    // network problems apart from server replies.
                    errorCode = (HttpStatusCode)602;
                }
                else if (request.Error is NetworkLimitedException)
                {
                    errorCode = (HttpStatusCode)607;
                }
                else
                {
                    var exception = request.Error as ApiCallFailedException;
                    if (exception != null)
                    {
                        if (exception.StatusCode.HasValue)
                        {
                            // A 404 is logged to analytics as an unknown territory, and the 404
                            // status is still passed on to listeners.
                            if (exception.StatusCode.Value == HttpStatusCode.NotFound)
                            {
                                this.MusicClientAnalytics.LogTerritoryNotFound(this._applicationCulture.Territory, (Nokia.Service.Media.ApiCommandStatusCode)(int)exception.StatusCode.Value, exception.Message, null);
                            }
                            errorCode = exception.StatusCode.Value;
                        }
                    }
                }
                this.OnHomeViewFetched(new PanoramaEventArgs { ErrorStatus = errorCode});
            }
        }

        private void OnHomeViewBeingFetched(EventArgs eventArgs)
        {
            // The delegate is copied first so that an unsubscribe between the null check and the
            // call cannot cause a null call.
            EventHandler handler = this.HomeViewBeingFetched;
            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        private void OnHomeViewFetched(PanoramaEventArgs eventArgs)
        {
            // Copied for the same reason as in OnHomeViewBeingFetched.
            EventHandler<PanoramaEventArgs> handler = this.HomeViewFetched;
            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        #endregion
    }
}

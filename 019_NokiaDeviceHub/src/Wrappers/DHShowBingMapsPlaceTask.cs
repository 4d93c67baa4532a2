/*
 * Shows a map place by building a bingmaps URI and handing it to the injected launcher.
 */
using Microsoft.Phone.Maps;
using System;
using System.Device.Location;
using System.Globalization;

namespace Nokia.DeviceHub.Wrappers
{
    public class DHShowBingMapsPlaceTask : IExploremapsShowPlaceTask
    {
        private const string BING_MAPS_URI = "bingmaps:?collection=point.{0}_{1}_{2}&lvl=16";
        private INavigationService navigationService;
        private ILauncher launcher;

        /// <summary>
        /// Sets the application id and token on the shared MapsSettings context, so these values
        /// apply to the whole process and not just to this instance.
        /// </summary>
        public DHShowBingMapsPlaceTask(string applicationId, string authenticationToken, INavigationService inNavigationService, ILauncher inLauncher)
        {
            MapsSettings.ApplicationContext.ApplicationId = applicationId;
            MapsSettings.ApplicationContext.AuthenticationToken = authenticationToken;
            navigationService = inNavigationService;
            launcher = inLauncher;
        }

        public GeoCoordinate Location { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Location and Title must be set before calling. For example, latitude 1.5, longitude
        /// -2.25 and title "My place" give
        /// "bingmaps:?collection=point.1.5_-2.25_My%20place&amp;lvl=16".
        /// </summary>
        public void Show()
        {
            // Invariant culture always uses "." as the decimal separator, so a comma never breaks
            // the point syntax.
            string lat = Location.Latitude.ToString(CultureInfo.InvariantCulture);
            string lon = Location.Longitude.ToString(CultureInfo.InvariantCulture);
            // The title is escaped so that spaces and reserved characters stay inside the point
            // parameter.
            string title = Uri.EscapeDataString(Title);
            launcher.LaunchUriAsync(new Uri(string.Format(BING_MAPS_URI, lat, lon, title)));
        }
    }
}

/*
 * Opens external map apps at a coordinate. It fills a URI template with the latitude and longitude
 * and hands the result to the system launcher without waiting for it.
 */
using System;
using System.Globalization;

namespace Nokia.Media.MusicClient.Models.DeeplinkRedirect
{
    public sealed class NokiaAppLauncher : INokiaAppLauncher
    {
        #region Constants and Fields

        private const string LaunchDriveWithCoords = "directions://v1.0/?destination.latlon={0},{1}";
        private const string LaunchMapWithCoords = "explore-maps://v1.0/?latlon={0},{1}";
        #endregion

        #region Methods

        public void LaunchDrive(double latitude, double longitude)
        {
            // InvariantCulture keeps '.' as the decimal mark, so 60.17 and 24.94 give
            // destination.latlon=60.17,24.94 rather than a decimal comma that would split the pair
            // wrongly.
            string uri = string.Format(CultureInfo.InvariantCulture, LaunchDriveWithCoords, latitude, longitude);
            LaunchUri(uri);
        }

        public void LaunchMaps(double latitude, double longitude)
        {
            string uri = string.Format(CultureInfo.InvariantCulture, LaunchMapWithCoords, latitude, longitude);
            LaunchUri(uri);
        }

        private static void LaunchUri(string uri)
        {
#pragma warning disable 4014
            Windows.System.Launcher.LaunchUriAsync(new Uri(uri));
#pragma warning restore 4014
        }
        #endregion
    }
}

/*
 * Supplies the relative URIs of the application bar button icons, all from the theme's icon
 * folder. Each property builds a new Uri on every read and caches nothing, so two reads are
 * separate objects. Uri compares by value, so those two reads are still equal.
 */
using System;

namespace Nokia.Media.MusicClient.Pages
{
    /// <summary>
    /// The paths have no scheme or host (UriKind.Relative), so whatever consumes them resolves them
    /// against the application.
    /// </summary>
    public static class AppBarImageUri
    {
        public static Uri AddButtonUri
        {
            get { return new Uri("/Theme/Resources/Icons/appbar.plus.png", UriKind.Relative); }
        }

        public static Uri CalendarButtonUri
        {
            get { return new Uri("/Theme/Resources/Icons/appbar.calendar.png", UriKind.Relative); }
        }

        public static Uri CancelButtonUri
        {
            get { return new Uri("/Theme/Resources/Icons/appbar.cancel.png", UriKind.Relative); }
        }

        public static Uri CheckButtonUri
        {
            get { return new Uri("/Theme/Resources/Icons/appbar.check.png", UriKind.Relative); }
        }

        public static Uri DeleteButtonUri
        {
            get { return new Uri("/Theme/Resources/Icons/appbar.delete.png", UriKind.Relative); }
        }

        public static Uri MapButtonUri
        {
            // This property points at the appbar.directions icon file, not at one named for maps.
            get { return new Uri("/Theme/Resources/Icons/appbar.directions.png", UriKind.Relative); }
        }

        public static Uri PinButtonUri
        {
            get { return new Uri("/Theme/Resources/Icons/appbar.pin.png", UriKind.Relative); }
        }

        public static Uri PlayButtonUri
        {
            get { return new Uri("/Theme/Resources/Icons/appbar.play.png", UriKind.Relative); }
        }

        public static Uri RefreshButtonUri
        {
            get { return new Uri("/Theme/Resources/Icons/appbar.refresh.png", UriKind.Relative); }
        }

        public static Uri SearchButtonUri
        {
            get { return new Uri("/Theme/Resources/Icons/appbar.search.png", UriKind.Relative); }
        }

        /// <summary>
        /// The icon file name matches the property name, as it does for every other property except
        /// the map button.
        /// </summary>
        public static Uri SelectButtonUri
        {
            get { return new Uri("/Theme/Resources/Icons/appbar.select.png", UriKind.Relative); }
        }

        public static Uri ShareButtonUri
        {
            get { return new Uri("/Theme/Resources/Icons/appbar.share.png", UriKind.Relative); }
        }
    }
}

using System;
using System.Collections.Generic;

namespace GarvaTo.Droid.Extensions
{
    /// <summary>
    /// Uri extension methods
    /// </summary>
    public static class UriExtensions
    {
        /// <summary>
        /// Converts an Android Uri to a native Uri
        /// </summary>
        /// <param name="uri">Uri to convert</param>
        /// <returns>System.Uri equivalent of the Android Uri</returns>
        public static Uri ToNativeUri(this Android.Net.Uri uri)
        {
            // Android Uri.IsAbsolute does not tell whether or not a uri has a scheme
            // So determine this in conversion to native Uri
            return new Uri(uri.ToString(), uri.IsAbsolute ? UriKind.Absolute : UriKind.Relative);
        }

        /// <summary>
        /// PathSegments returns a list of all segments, including possibly null or empty ones at the beginning. If no
        /// PathSegment we will at least get an empty string.
        /// </summary>
        public static IList<string> SafePathSegments(this Android.Net.Uri uri)
        {
            // Java.Lang.String.IsEmpty is broken, so just split the path of the uri
            return (uri.Path ?? string.Empty).Split('/');
        }
    }
}

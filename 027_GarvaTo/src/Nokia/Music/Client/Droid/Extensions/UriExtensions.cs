/*
 * Converts Android URIs to .NET ones and splits their paths. A null path becomes an empty string,
 * and "/a/b" splits into "", "a" and "b".
 */
using System;
using System.Collections.Generic;

namespace Nokia.Music.Client.Droid.Extensions
{
    public static class UriExtensions
    {
        public static Uri ToNativeUri(this global::Android.Net.Uri uri)
        {
            return new Uri(uri.ToString(), uri.IsAbsolute ? UriKind.Absolute : UriKind.Relative);
        }

        public static IList<string> SafePathSegments(this global::Android.Net.Uri uri)
        {
            string path = uri.Path ?? string.Empty;
            return path.Split('/');
        }
    }
}

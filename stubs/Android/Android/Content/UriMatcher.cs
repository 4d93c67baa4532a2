// Stand-in for android.content.UriMatcher (authority + path patterns with # and *).
using System;
using System.Collections.Generic;

namespace Android.Content
{
    public class UriMatcher : Java.Lang.Object
    {
        public const int NoMatch = -1;

        private readonly int _noMatch;
        private readonly List<(string Authority, string[] Segments, int Code)> _patterns = new List<(string, string[], int)>();

        public UriMatcher(int code)
        {
            _noMatch = code;
        }

        public void AddURI(string authority, string path, int code)
        {
            _patterns.Add((authority, (path ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries), code));
        }

        public int Match(Android.Net.Uri uri)
        {
            var segments = uri.PathSegments;
            foreach (var pattern in _patterns)
            {
                if (pattern.Authority != uri.Authority || pattern.Segments.Length != segments.Count) continue;
                bool matches = true;
                for (int i = 0; i < segments.Count && matches; i++)
                {
                    var p = pattern.Segments[i];
                    if (p == "*") continue;
                    if (p == "#") matches = long.TryParse(segments[i], out _);
                    else matches = p == segments[i];
                }
                if (matches) return pattern.Code;
            }
            return _noMatch;
        }
    }
}

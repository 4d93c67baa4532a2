// Stand-in for android.net.Uri over System.Uri (relative and opaque forms kept as written).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object
    {
        private readonly string _text;

        protected Uri(string text)
        {
            _text = text ?? string.Empty;
        }

        public static Uri Parse(string uriString)
        {
            return new StringUri(uriString);
        }

        public static Uri FromFile(Java.IO.File file)
        {
            return new StringUri("file://" + file.AbsolutePath);
        }

        public static Uri WithAppendedPath(Uri baseUri, string pathSegment)
        {
            return new StringUri(baseUri.ToString().TrimEnd('/') + "/" + System.Uri.EscapeDataString(pathSegment));
        }

        public static readonly Uri Empty = new StringUri(string.Empty);

        public string Scheme
        {
            get
            {
                int colon = _text.IndexOf(':');
                return colon > 0 && _text.IndexOf('/') > colon ? _text.Substring(0, colon) : (colon > 0 && !_text.Contains("/") ? _text.Substring(0, colon) : null);
            }
        }

        private string AfterScheme
        {
            get
            {
                var scheme = Scheme;
                return scheme == null ? _text : _text.Substring(scheme.Length + 1);
            }
        }

        public bool IsHierarchical
        {
            get { return Scheme == null || AfterScheme.StartsWith("/", StringComparison.Ordinal); }
        }

        public bool IsOpaque
        {
            get { return !IsHierarchical; }
        }

        public string SchemeSpecificPart
        {
            get { return AfterScheme; }
        }

        public string Authority
        {
            get
            {
                var rest = AfterScheme;
                if (!rest.StartsWith("//", StringComparison.Ordinal)) return null;
                rest = rest.Substring(2);
                int end = rest.IndexOfAny(new[] { '/', '?', '#' });
                return end < 0 ? rest : rest.Substring(0, end);
            }
        }

        public string Host
        {
            get
            {
                var authority = Authority;
                if (authority == null) return null;
                int at = authority.LastIndexOf('@');
                if (at >= 0) authority = authority.Substring(at + 1);
                int colon = authority.IndexOf(':');
                return colon >= 0 ? authority.Substring(0, colon) : authority;
            }
        }

        public int Port
        {
            get
            {
                var authority = Authority;
                int colon = authority?.LastIndexOf(':') ?? -1;
                return colon >= 0 && int.TryParse(authority.Substring(colon + 1), out var port) ? port : -1;
            }
        }

        public string Path
        {
            get
            {
                var rest = AfterScheme;
                if (rest.StartsWith("//", StringComparison.Ordinal))
                {
                    rest = rest.Substring(2);
                    int slash = rest.IndexOf('/');
                    if (slash < 0) return string.Empty;
                    rest = rest.Substring(slash);
                }
                else if (Scheme != null && !rest.StartsWith("/", StringComparison.Ordinal))
                {
                    return null;
                }
                int end = rest.IndexOfAny(new[] { '?', '#' });
                return System.Uri.UnescapeDataString(end < 0 ? rest : rest.Substring(0, end));
            }
        }

        public string EncodedPath
        {
            get { return Path == null ? null : System.Uri.EscapeUriString(Path); }
        }

        public IList<string> PathSegments
        {
            get { return (Path ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).ToList(); }
        }

        public string LastPathSegment
        {
            get { return PathSegments.LastOrDefault(); }
        }

        public string Query
        {
            get
            {
                int q = _text.IndexOf('?');
                if (q < 0) return null;
                var query = _text.Substring(q + 1);
                int hash = query.IndexOf('#');
                return System.Uri.UnescapeDataString(hash < 0 ? query : query.Substring(0, hash));
            }
        }

        public string EncodedQuery
        {
            get
            {
                int q = _text.IndexOf('?');
                if (q < 0) return null;
                var query = _text.Substring(q + 1);
                int hash = query.IndexOf('#');
                return hash < 0 ? query : query.Substring(0, hash);
            }
        }

        public string Fragment
        {
            get
            {
                int hash = _text.IndexOf('#');
                return hash < 0 ? null : _text.Substring(hash + 1);
            }
        }

        public string GetQueryParameter(string key)
        {
            var query = EncodedQuery;
            if (query == null) return null;
            foreach (var part in query.Split('&'))
            {
                int eq = part.IndexOf('=');
                var name = System.Uri.UnescapeDataString(eq < 0 ? part : part.Substring(0, eq));
                if (name == key) return eq < 0 ? string.Empty : System.Uri.UnescapeDataString(part.Substring(eq + 1).Replace('+', ' '));
            }
            return null;
        }

        public ICollection<string> QueryParameterNames
        {
            get
            {
                var query = EncodedQuery;
                if (query == null) return new List<string>();
                return query.Split('&').Select(p => System.Uri.UnescapeDataString(p.Contains("=") ? p.Substring(0, p.IndexOf('=')) : p)).Distinct().ToList();
            }
        }

        public Builder BuildUpon()
        {
            return new Builder(_text);
        }

        public override string ToString()
        {
            return _text;
        }

        public override bool Equals(object obj)
        {
            return obj is Uri other && other._text == _text;
        }

        public override int GetHashCode()
        {
            return _text.GetHashCode();
        }

        private sealed class StringUri : Uri
        {
            public StringUri(string text)
                : base(text)
            {
            }
        }

        public sealed class Builder : Java.Lang.Object
        {
            private string _text;

            public Builder()
            {
                _text = string.Empty;
            }

            internal Builder(string text)
            {
                _text = text;
            }

            public Builder Scheme(string scheme)
            {
                _text = scheme + "://" + _text;
                return this;
            }

            public Builder Authority(string authority)
            {
                _text = _text + authority;
                return this;
            }

            public Builder AppendPath(string newSegment)
            {
                _text = _text.TrimEnd('/') + "/" + System.Uri.EscapeDataString(newSegment);
                return this;
            }

            public Builder AppendQueryParameter(string key, string value)
            {
                _text += (_text.Contains("?") ? "&" : "?") + System.Uri.EscapeDataString(key) + "=" + System.Uri.EscapeDataString(value ?? string.Empty);
                return this;
            }

            public Uri Build()
            {
                return Parse(_text);
            }
        }
    
        public bool IsAbsolute
        {
            get { return !string.IsNullOrEmpty(Scheme); }
        }

        public bool IsRelative
        {
            get { return string.IsNullOrEmpty(Scheme); }
        }
    }
}

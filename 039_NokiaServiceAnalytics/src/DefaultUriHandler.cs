namespace Nokia.Service.Analytics
{
    using System;

    /// <summary>
    /// Default Uri handler
    /// </summary>
    public class DefaultUriHandler : IUriHandler
    {
        private string[] _folders;
        private string[] _uri;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultUriHandler" /> class.
        /// </summary>
        /// <param name="uri">The URI.</param>
        public DefaultUriHandler(Uri uri)
        {
            if (uri != null)
            {
                // Only the first "?" divides path from query; a later "?" splits the query
                // further, and only its first piece is kept.
                _uri = uri.ToString().Split('?');
            }
        }

        /// <summary>
        /// Gets the folders.
        /// </summary>
        /// <value> The folders </value>
        public string[] Folders
        {
            get
            {
                if (_folders == null && !string.IsNullOrWhiteSpace(Path))
                {
                    // Splitting on "/" includes empty segments, so "/Views/Home.xaml" gives 3
                    // folders: "", "Views", "Home.xaml".
                    _folders = Path.Split('/');
                }

                return _folders;
            }
        }

        /// <summary>
        /// Gets the URI path.
        /// </summary>
        /// <value> The path </value>
        public string Path
        {
            get
            {
                if (_uri != null)
                {
                    return _uri[0];
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the URI query string without the 
        /// </summary>
        public string Query
        {
            get
            {
                if (_uri != null && _uri.Length > 1)
                {
                    return _uri[1];
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the name of the view.
        /// </summary>
        /// <value>
        /// The name of the view.
        /// </value>
        public virtual string ViewName
        {
            get
            {
                if (Folders != null)
                {
                    // Only three- or four-segment paths give a page name; any other count returns
                    // the whole path.
                    if (Folders.Length == 4 || Folders.Length == 3)
                    {
                        var index = Folders.Length - 1;
                        return Folders[index].Replace(".xaml", string.Empty);
                    }
                }

                return Path;
            }
        }

        /// <summary>
        /// Gets the query string.
        /// </summary>
        /// <param name="queryStringName">Name of the query string.</param>
        /// <returns>The query string</returns>
        protected string GetQueryString(string queryStringName)
        {
            // A case-insensitive match of a whole key, so searching for "id" does not match inside
            // "userid=5".
            int isIdIndex = ("&" + Query.ToLowerInvariant()).IndexOf("&" + queryStringName.ToLowerInvariant() + "=", StringComparison.Ordinal);

            if (isIdIndex > -1)
            {
                string queryStringValue = Query.Substring(isIdIndex);
                
                var results = queryStringValue.Split('=');
                if (results.Length > 1)
                {
                    // The value ends at the next "&"; with "a=1&b=2" and the name "a", the result
                    // is "1".
                    return results[1].Split('&')[0];
                }
                return string.Empty;
            }

            return string.Empty;
        }
    }
}

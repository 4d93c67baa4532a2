using System;
using System.Collections.Generic;
using System.Text;
using Nokia.Music.Commands;

namespace Nokia.Music.Internal.Request
{
    /// <summary>
    /// Builds a request's address: base address, API version, territory, the command's path, the
    /// credentials and the query string.
    /// </summary>
    public class ApiUriBuilder : IApiUriBuilder
    {
        public virtual Uri BuildUri(MusicClientCommand command, IMusicClientSettings settings, List<KeyValuePair<string, string>> queryParams)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }

            if (command.RawUri != null)
            {
                return AppendQuery(command.RawUri, queryParams);
            }

            var url = new StringBuilder(command.BaseApiUri);
            url.Append(command.BaseApiVersion);
            if (command.RequiresCountryCode && !command.UseBlankTerritory)
            {
                this.AddCountryCode(url, command, settings.CountryCode);
            }

            command.AppendUriPath(url);
            this.AddAuthorisationParams(url, settings);

            if (queryParams != null)
            {
                foreach (var pair in queryParams)
                {
                    if (pair.Value != null)
                    {
                        url.AppendFormat("&{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value));
                    }
                }
            }

            if (!string.IsNullOrEmpty(settings.Language))
            {
                url.AppendFormat("&lang={0}", Uri.EscapeDataString(settings.Language));
            }

            return new Uri(url.ToString());
        }

        /// <summary>
        /// Adds the client id as the first query parameter; the public API takes it as client_id.
        /// </summary>
        protected virtual void AddAuthorisationParams(StringBuilder url, IMusicClientSettings settings)
        {
            if (string.IsNullOrEmpty(settings.ClientId))
            {
                throw new ApiCredentialsRequiredException();
            }

            url.AppendFormat("?client_id={0}", Uri.EscapeDataString(settings.ClientId));
        }

        /// <summary>
        /// Adds the territory as a path segment, e.g. "gb/".
        /// </summary>
        protected virtual void AddCountryCode(StringBuilder url, MusicClientCommand command, string countryCode)
        {
            if (string.IsNullOrEmpty(countryCode))
            {
                throw new ApiNotAvailableException("No country code is set, so the catalogue cannot be chosen");
            }

            url.Append(countryCode.ToLowerInvariant());
            url.Append("/");
        }

        private static Uri AppendQuery(Uri uri, List<KeyValuePair<string, string>> queryParams)
        {
            if (queryParams == null || queryParams.Count == 0)
            {
                return uri;
            }

            var url = new StringBuilder(uri.AbsoluteUri);
            var separator = string.IsNullOrEmpty(uri.Query) ? '?' : '&';
            foreach (var pair in queryParams)
            {
                if (pair.Value != null)
                {
                    url.AppendFormat("{0}{1}={2}", separator, Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value));
                    separator = '&';
                }
            }

            return new Uri(url.ToString());
        }
    }
}

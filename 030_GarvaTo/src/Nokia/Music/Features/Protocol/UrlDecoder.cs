namespace Nokia.Music.Features.Protocol
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Decodes the query of a protocol (deep link) URI into its parameters; a repeated name keeps
    /// its last value.
    /// </summary>
    public sealed class UrlDecoder : IUrlDecoder
    {
        public Dictionary<string, string> UriToQueryDictionary(Uri uri)
        {
            var parameters = new Dictionary<string, string>();
            string query = uri.IsAbsoluteUri ? uri.Query : (uri.OriginalString.Contains("?") ? uri.OriginalString.Substring(uri.OriginalString.IndexOf('?')) : string.Empty);
            foreach (string pair in query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int separator = pair.IndexOf('=');
                string name = separator < 0 ? pair : pair.Substring(0, separator);
                string value = separator < 0 ? string.Empty : pair.Substring(separator + 1);
                parameters[Uri.UnescapeDataString(name.Replace('+', ' '))] = Uri.UnescapeDataString(value.Replace('+', ' '));
            }

            return parameters;
        }
    }
}

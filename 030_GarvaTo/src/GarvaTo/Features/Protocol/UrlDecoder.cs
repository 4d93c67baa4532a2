namespace GarvaTo.Features.Protocol
{
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Threading.Tasks;
    using GarvaTo.Features.Utilities.Logging;

    /// <summary>
    /// Decodes deep-link URIs: the query into its parameters (a repeated name keeps its last
    /// value), and a web link (as sent in mails, through a redirecting tracker) into the address
    /// it finally leads to.
    /// </summary>
    public sealed class UrlDecoder : IUrlDecoder
    {
        private const int MaxRedirects = 5;

        private static readonly TimeSpan RedirectTimeout = TimeSpan.FromSeconds(5);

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

        /// <summary>
        /// App-scheme links come back as they are. A web link is followed through its redirects
        /// (at most five) and the last address is returned; when it can't be followed the link
        /// itself is returned.
        /// </summary>
        public async Task<Uri> DecodeUri(Uri uri)
        {
            if (uri == null || !uri.IsAbsoluteUri || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
            {
                return uri;
            }

            try
            {
                using (var handler = new HttpClientHandler { AllowAutoRedirect = false })
                using (var client = new HttpClient(handler) { Timeout = RedirectTimeout })
                {
                    Uri current = uri;
                    for (int i = 0; i < MaxRedirects; i++)
                    {
                        using (var response = await client.SendAsync(new HttpRequestMessage(HttpMethod.Head, current)).ConfigureAwait(false))
                        {
                            int status = (int)response.StatusCode;
                            if (status < 300 || status >= 400 || response.Headers.Location == null)
                            {
                                return current;
                            }

                            current = response.Headers.Location.IsAbsoluteUri ? response.Headers.Location : new Uri(current, response.Headers.Location);
                        }
                    }

                    return current;
                }
            }
            catch (Exception ex)
            {
                Logger.Warning(this, "Could not follow link {0}: {1}", uri, ex.Message);
                return uri;
            }
        }
    }
}

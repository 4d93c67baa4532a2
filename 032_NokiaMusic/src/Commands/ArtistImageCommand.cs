using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Text;

namespace Nokia.Music.Commands
{
    /// <summary>
    /// The address of an artist's picture, by artist id or name, at a size; the async call checks
    /// with a HEAD request that the service has a picture there.
    /// </summary>
    internal sealed class ArtistImageCommand : RawMusicClientCommand<Response<Uri>>
    {
        public string ArtistId { get; set; }

        public string ArtistName { get; set; }

        public int? Width { get; set; }

        public int? Height { get; set; }

        /// <summary>
        /// The address checked, set when the request is sent.
        /// </summary>
        internal Uri ImageUri { get; set; }

        internal override HttpMethod HttpMethod
        {
            get { return HttpMethod.Head; }
        }

        internal override void AppendUriPath(StringBuilder uri)
        {
            if (!string.IsNullOrEmpty(this.ArtistId))
            {
                uri.AppendFormat("creators/{0}/image/", Uri.EscapeDataString(this.ArtistId));
            }
            else if (!string.IsNullOrEmpty(this.ArtistName))
            {
                uri.Append("creators/image/");
            }
            else
            {
                throw new ArgumentNullException("ArtistId", "An artist id or name must be supplied");
            }
        }

        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            if (string.IsNullOrEmpty(this.ArtistId))
            {
                queryParams.Add(new KeyValuePair<string, string>("name", this.ArtistName));
            }

            if (this.Width != null)
            {
                queryParams.Add(new KeyValuePair<string, string>("w", this.Width.Value.ToString(CultureInfo.InvariantCulture)));
            }

            if (this.Height != null)
            {
                queryParams.Add(new KeyValuePair<string, string>("h", this.Height.Value.ToString(CultureInfo.InvariantCulture)));
            }

            return queryParams;
        }

        internal override Response<Uri> HandleRawResponse(Response<string> rawResponse)
        {
            if (rawResponse.Succeeded && rawResponse.StatusCode.HasValue && IsSuccessStatus(rawResponse.StatusCode.Value))
            {
                return new Response<Uri>(rawResponse.StatusCode, this.ImageUri, this.RequestId);
            }

            return this.ItemErrorResponseHandler(rawResponse);
        }
    }
}

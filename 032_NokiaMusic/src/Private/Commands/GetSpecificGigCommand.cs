using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace Nokia.Music.Private.Commands
{
    using Nokia.Music.Private.Types.Gigs;
    using Nokia.Music.Types;

    /// <summary>
    /// Get a specific gig
    /// </summary>
    internal class GetSpecificGigCommand : Nokia.Music.Commands.JsonMusicClientCommand<Response<Gig>>
    {
        /// <summary>
        /// Gets or sets the gig identifier.
        /// </summary>
        public string GigId { get; set; }

        /// <summary>
        /// Gets or sets a filter to include events happening within a certain radius of a set location.
        /// </summary>
        /// <value>
        /// A filter to include events happening within a certain radius of a set location.
        /// </value>
        public Location Location { get; set; }

        /// <summary>
        /// Appends the URI path.
        /// </summary>
        /// <param name="uri">The URI.</param>
        internal override void AppendUriPath(StringBuilder uri)
        {
            // The identifier is inserted as is, so a null GigId yields "events//" rather than an
            // exception.
            uri.AppendFormat("events/{0}/", this.GigId);
        }

        /// <summary>
        /// Builds the request headers.
        /// </summary>
        /// <returns>The request headers for this request.</returns>
        internal override Task<Dictionary<string, string>> BuildRequestHeadersAsync()
        {
            // No extra headers are needed for this request, so an empty dictionary is returned
            // synchronously.
            return Task.FromResult(new Dictionary<string, string>());
        }

        /// <summary>
        /// Builds the query string params.
        /// </summary>
        /// <returns>A list of query string params to include with this request.</returns>
        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            // The location is ignored if it is not set or latitude and longitude are both default.
            if (this.Location == null || (this.Location.Latitude == 0 && this.Location.Longitude == 0))
            {
                // Returning null rather than an empty list means no query parameters are sent at
                // all.
                return null;
            }

            // Only the location parameter is sent; it uses the Location's own string form.
            return new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>(ParamLocation, this.Location.ToString())};
        }

        /// <summary>
        /// Handles the response.
        /// </summary>
        /// <param name="rawResponse">The raw response.</param>
        /// <returns>
        /// The processed response.
        /// </returns>
        internal override Response<Gig> HandleRawResponse(Response<Newtonsoft.Json.Linq.JObject> rawResponse)
        {
            // Parsing is delegated to Gig.FromJToken through the shared single-item handler.
            return this.ItemResponseHandler<Gig>(rawResponse, Gig.FromJToken);
        }
    }
}

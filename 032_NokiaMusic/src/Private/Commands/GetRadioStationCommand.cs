namespace Nokia.Music.Private.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Nokia.Music.Commands;
    using Nokia.Music.Types;

    /// <summary>
    /// Gets a specific radio station
    /// </summary>
    internal class GetRadioStationCommand : JsonMusicClientCommand<Response<Mix>>
    {
        internal override string ContentType
        {
            // Overrides the request content type with the radio station media type for this
            // endpoint.
            get { return "application/vnd.nokia.ent.radiostation+json"; }
        }

        /// <summary>
        /// Gets or sets the mix identifier.
        /// </summary>
        /// <value>The mix identifier.</value>
        public string MixId { get; set; }

        /// <summary>
        /// Gets or sets one or more sound qualities that the service will attempt to deliver urls for.
        /// </summary>
        /// <value>
        /// Gets or sets the sound quality identifier.
        /// </value>
        public IEnumerable<SoundQuality> SoundQuality { get; set; }

        /// <summary>
        /// Appends the URI path.
        /// </summary>
        internal override void AppendUriPath(System.Text.StringBuilder uri)
        {
            // An empty MixId would produce the collection path "radio/stations/", so it is
            // rejected before the URI is built.
            if (String.IsNullOrEmpty(MixId))
            {
                throw new ArgumentNullException("MixId");
            }

            uri.AppendFormat("radio/stations/{0}", this.MixId);
        }

        /// <summary>
        /// Builds the query string params.
        /// </summary>
        /// <returns>A list of query parameters for use in the request</returns>
        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            // Paging parameters come first; quality parameters are appended after them.
            var queryStrings = GetPagingParams();

            // Add "quality" query parameter for each sound quality, i.e. "...&quality=high&quality=mp3clip":
            if (this.SoundQuality != null)
            {
                // Uses the lowercased enum name, not ToServiceString, so each value is sent as its
                // enum name in lower case.
                queryStrings.AddRange(
                    this.SoundQuality.Select(requiredQuality => new KeyValuePair<string, string>("quality", requiredQuality.ToString().ToLowerInvariant())));
            }

            return queryStrings;
        }

        /// <summary>
        /// Handles the response.
        /// </summary>
        /// <param name="rawResponse">The raw response.</param>
        /// <returns>The processed response</returns>
        internal override Response<Mix> HandleRawResponse(Response<Newtonsoft.Json.Linq.JObject> rawResponse)
        {
            // Uses the private Mix parser, not the public one.
            return this.ItemResponseHandler(rawResponse, Mix.FromJTokenPrivate);
        }
    }
}

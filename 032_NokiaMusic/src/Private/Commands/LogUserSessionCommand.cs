namespace Nokia.Music.Private.Commands
{
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Text;
    using Nokia.Music.Commands;
    using Nokia.Music.Internal;
    using Nokia.Music.Internal.Parsing;
    using Nokia.Music.Private.Types;
    using Nokia.Music.Types;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Logs user session for metrics
    /// </summary>
    internal sealed class LogUserSessionCommand : RawMusicClientCommand<Response<bool>>
    {
        /// <summary>
        /// The HTTP status code for too many requests.
        /// </summary>
        private const HttpStatusCode TooManyRequests = HttpStatusCode.TooManyRequests;

        /// <summary>
        /// Gets the method this uri content should be posted with.
        /// </summary>
        internal override HttpMethod HttpMethod { get { return HttpMethod.Put; } }

        /// <summary>
        /// Gets or sets the device type.
        /// </summary>
        /// <value>
        /// The device type.
        /// </value>
        public DeviceType DeviceType { get; set; }

        /// <summary>
        /// The client platform, named in the path instead of DeviceType when set.
        /// </summary>
        public Nokia.Music.Types.Platform? Platform { get; set; }

        /// <summary>
        /// Appends the URI path.
        /// </summary>
        internal override void AppendUriPath(StringBuilder uri)
        {
            // Both checks run before anything is appended, so an invalid command never yields a
            // partial path.
            if (DeviceType == DeviceType.NotSet && Platform == null)
            {
                throw new ArgumentException ("DeviceType must be set.");
            }
            if (string.IsNullOrEmpty(this.UserId))
            {
                throw new ArgumentException("UserId must be set.");
            }
            // The device type enum name is lowercased into the path, for example
            // "users/42/sessions/phone/music/".
            uri.AppendFormat("users/{0}/sessions/{1}/music/",this.UserId, (Platform != null ? Platform.Value.ToString() : DeviceType.ToString()).ToLowerInvariant());
        }

        /// <summary>
        /// Handles the response.
        /// </summary>
        /// <param name="rawResponse">The raw response.</param>
        /// <returns>The processed response.</returns>
        internal override Response<bool> HandleRawResponse(Response<string> rawResponse)
        {
            // Only 204 and 429 are mapped here; any other status, including other successes, goes
            // to the error handler.
            if (rawResponse.Succeeded && rawResponse.StatusCode.HasValue)
            {
                switch (rawResponse.StatusCode.Value)
                {
                    case HttpStatusCode.NoContent:
                        return new Response<bool>(rawResponse.StatusCode, true, this.RequestId);
                    // A 429 is returned as a response with a false result rather than an error, so
                    // callers can treat throttling as "not logged".
                    case TooManyRequests:
                        return new Response<bool>(rawResponse.StatusCode, false, this.RequestId);
                }
            }
            return this.ItemErrorResponseHandler(rawResponse);
        }
    }
}

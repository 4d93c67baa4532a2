using System;
using System.Net;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Types;

namespace Nokia.Music.Private.Commands
{
    /// <summary>
    /// Registers the device with its push-notification registration id, so the service can
    /// send it notifications in the user's time zone and language.
    /// </summary>
    internal sealed class RegisterDeviceCommand : JsonMusicClientCommand<Response>
    {
        public Platform Platform { get; set; }

        public string DeviceId { get; set; }

        public string TimeZone { get; set; }

        public string Language { get; set; }

        public string RegistrationId { get; set; }

        internal override HttpMethod HttpMethod
        {
            get { return HttpMethod.Put; }
        }

        internal override string ContentType
        {
            get { return ContentTypeJson; }
        }

        internal override bool RequiresCountryCode
        {
            get { return false; }
        }

        internal override void AppendUriPath(StringBuilder uri)
        {
            if (string.IsNullOrEmpty(this.DeviceId))
            {
                throw new ArgumentException("DeviceId must be set.");
            }

            // The app registers at start-up, before any sign-in too: a device without a user is
            // registered by its id (and token) alone.
            uri.Append(string.IsNullOrEmpty(this.UserId) ? "devices/" : UserPath.Resolve("users/{user}/devices/", this.UserId));
            uri.Append(Uri.EscapeDataString(this.DeviceId));
            uri.Append("/");
        }

        internal override string BuildRequestBody()
        {
            return new JObject
            {
                { "type", "device" },
                { "platform", this.Platform.ToString().ToLowerInvariant() },
                { "timezone", this.TimeZone },
                { "language", this.Language },
                { "registrationid", this.RegistrationId }
            }.ToString(Newtonsoft.Json.Formatting.None);
        }

        internal override Response HandleRawResponse(Response<JObject> rawResponse)
        {
            if (rawResponse.Succeeded && rawResponse.StatusCode.HasValue && IsSuccessStatus(rawResponse.StatusCode.Value))
            {
                return new Response(rawResponse.StatusCode, this.RequestId);
            }

            return this.ErrorResponseHandler(rawResponse);
        }
    }
}

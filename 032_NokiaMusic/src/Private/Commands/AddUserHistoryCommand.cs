/*
 * Posts a batch of user history events to the history service for one user. AppendUriPath needs a
 * non-empty UserId. BuildRequestBody checks every event before serializing the whole list into one
 * compact JSON body, which is sent gzipped. HandleRawResponse turns the service status into a
 * plain Response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using Nokia.Music.Commands;
using Nokia.Music.Types;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Commands
{
    internal sealed class AddUserHistoryCommand : JsonMusicClientCommand<Response>
    {
        internal const string ApiVersion = "2.x/";

        public IEnumerable<UserEvent> UserHistories { get; set; }

        internal override HttpMethod HttpMethod { get { return HttpMethod.Post; } }

        internal override string ContentType { get { return "application/vnd.nokia.ent.usereventlist+json"; } }

        /// <summary>
        /// The host is derived from the base URI by swapping the "sapi.ent" text for "history.ent";
        /// if the base URI lacks that text, it is returned unchanged.
        /// </summary>
        internal override string BaseApiUri { get { return base.BaseApiUri.Replace("sapi.ent", "history.ent"); } }

        /// <summary>
        /// The version is read from the private field at the end of the class, not from the
        /// ApiVersion constant; both hold "2.x/".
        /// </summary>
        internal override string BaseApiVersion { get { return this._apiVersion; } }

        internal override bool GzipRequestBody { get { return true; } }

        internal override bool RequiresCountryCode { get { return false; } }

        internal override void AppendUriPath(StringBuilder uri)
        {
            if (string.IsNullOrEmpty(UserId))
            {
                throw new ArgumentNullException("UserId");
            }

            uri.AppendFormat("users/{0}/history/", UserId);
        }

        internal override string BuildRequestBody()
        {

            // All checks run before any JSON is built, so one event without a device id or action
            // rejects the whole batch. An empty sequence is rejected the same way as null.
            if (this.UserHistories == null || !this.UserHistories.Any())
            {
                throw new ArgumentNullException("UserHistories", "A user history list must be supplied");
            }
            foreach (var userEvent in this.UserHistories)
            {
                if (string.IsNullOrEmpty(userEvent.DeviceId))
                {
                    throw new ArgumentNullException("DeviceId", "A device ID must be supplied");
                }
                if (userEvent.Action == UserEventAction.Unknown)
                {
                    throw new ArgumentNullException("Action", "An action must be supplied");
                }
            }



            // The body is a single object with one array under ArrayNameItems, and each element
            // comes from the event's ToJToken(true).
            var requestBody = new JObject
                                  {
                                      {
                                          ArrayNameItems,
                                          new JArray(UserHistories.Select(x => x.ToJToken(true)))
                                      }
                                  };

            return requestBody.ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>
        /// A succeeded response with status Accepted or BadRequest becomes a bare Response with
        /// that status and the request id; any other result goes through ErrorResponseHandler.
        /// </summary>
        internal override Response HandleRawResponse(Response<Newtonsoft.Json.Linq.JObject> rawResponse)
        {
            //returns a 202 on success, who knew!?
            if (rawResponse.Succeeded && rawResponse.StatusCode != null && (rawResponse.StatusCode == HttpStatusCode.Accepted || rawResponse.StatusCode == HttpStatusCode.BadRequest))
            {
                return new Response(rawResponse.StatusCode, RequestId);
            }
            return ErrorResponseHandler(rawResponse);
        }

        private string _apiVersion = "2.x/";
    }
}

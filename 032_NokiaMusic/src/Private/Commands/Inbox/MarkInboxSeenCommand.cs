/*
 * Marks a user's inbox as read by sending a PUT to users/{UserId}/inbox/ with read=true in the
 * query string.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using Nokia.Music.Commands;

namespace Nokia.Music.Private.Commands.Inbox
{
    internal class MarkInboxSeenCommand : RawMusicClientCommand<Response>
    {
        internal override HttpMethod HttpMethod { get { return HttpMethod.Put; } }

        internal override void AppendUriPath(StringBuilder uri)
        {
            uri.AppendFormat("users/{0}/inbox/", UserId);
        }

        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            queryParams.Add(new KeyValuePair<string, string>("read", "true"));
            return queryParams;
        }

        internal override Response HandleRawResponse(Response<string> rawResponse)
        {
            // Success needs both a succeeded response and a status code; a succeeded response
            // without one still goes to ErrorResponseHandler.
            if (rawResponse.Succeeded)
            {
                if (rawResponse.StatusCode != null)
                {
                    return new Response(rawResponse.StatusCode, RequestId);
                }
            }
            return ErrorResponseHandler(rawResponse);
        }
    }
}

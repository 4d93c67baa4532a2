/*
 * Registers a device for push notifications. It POSTs a JSON body with the client type name, app
 * id, notification token and app version to a path built from UserId and Imei. No country code is
 * required, and any succeeded response becomes a bare Response with its status.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using Nokia.Music.Commands;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Commands.Inbox
{
    internal class RegisterForPushNotificationsCommand : RawMusicClientCommand<Response>
    {
        public string Imei { get; set; }

        internal NotificationClientType ClientType { get; set; }

        internal string AppId { get; set; }

        internal Uri NotificationToken { get; set; }

        internal string ClientVersion { get; set; }

        internal override string ContentType
        {
            get { return "application/vnd.nokia.ent.device+json; charset=utf-8"; }
        }

        internal override bool RequiresCountryCode { get { return false; } }

        internal override HttpMethod HttpMethod { get { return HttpMethod.Post; } }

        internal override void AppendUriPath(StringBuilder uri)
        {
            // A null UserId or Imei formats as an empty path segment.
            uri.AppendFormat("users/{0}/devices/{1}/notification", UserId, Imei);
        }

        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            queryParams.Add(new KeyValuePair<string, string>("read", "true"));
            return queryParams;
        }

        internal override string BuildRequestBody()
        {
            // The client type is sent as its enum member name. NotificationToken is read through
            // AbsoluteUri, so a null token throws here, while a null AppId or ClientVersion is
            // written as a JSON null.
            var requestBody = new JObject
                                  {
                                      {"clienttype", System.Enum.GetName(typeof (NotificationClientType), ClientType)},
                                      {"appid", AppId},
                                      {"notificationtoken", NotificationToken.AbsoluteUri},
                                      {"appversion", ClientVersion}
                                  };

            // This uses the default ToString, which in Json.NET produces indented output.
            return requestBody.ToString();
        }

        internal override Response HandleRawResponse(Response<string> rawResponse)
        {
            return rawResponse.Succeeded ? new Response(rawResponse.StatusCode, RequestId) : ErrorResponseHandler(rawResponse);
        }
    }
}

namespace GarvaTo.Features.Errors
{
    using GarvaTo.Features.Utilities.Logging;
    using Nokia.Music.Private.Settings;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Text.RegularExpressions;
    using Nokia.Music;

    /// <summary>
    /// Stores API exceptions, except failures matched below as expected; those return early and are
    /// never stored.
    /// </summary>
    public class ApiLogger : IClientLogger
    {
        /// <summary>
        /// Lazy, so the store is resolved only when the first exception passes every filter.
        /// </summary>
        private readonly Lazy<IErrorLogStore> _errorLogStore;
        /// <summary>
        /// Applied only to 404 responses, to skip endpoints where not-found is expected. Matching
        /// ignores case.
        /// </summary>
        private static readonly Regex ExcludeNotFoundUriRule = new Regex("/(subscriptions|devices|relationships|home|lyrics|mix/sessions|mix/adsessions|clients|users/[0-9a-f\\-]+/products)/|creators/images|/variants|/ads|/playlists/|/views/music/\\w+/user/|taste/genres", RegexOptions.IgnoreCase);
        /// <summary>
        /// Only URIs matching this are stored. An empty uri never matches, so items without a "uri"
        /// entry are dropped.
        /// </summary>
        private static readonly Regex IncludeUriRule = new Regex("s?api.(ent.vendor.example|streamapp.example)", RegexOptions.IgnoreCase);
        
        public ApiLogger(Lazy<IErrorLogStore> errorLogStore)
        {
            this._errorLogStore = errorLogStore;
        }

        public void WriteException(Exception ex, params KeyValuePair<string, string>[] otherInfoItems)
        {
            if (ex == null)
            {
                return;
            }

            if (ex is NetworkLimitedException)
            {
                return; // Network limited for offline is expected behaviour and doesn't need to be logged
            }

            // Status values are HttpStatusCode names such as "NotFound", not numbers. A missing
            // key gives a pair with a null Value, which matches none of the status checks below.
            KeyValuePair<string, string> statusCode = otherInfoItems.FirstOrDefault(x => x.Key == "statusCode");
            string uri = otherInfoItems.FirstOrDefault(x => x.Key == "uri").Value ?? string.Empty;
            KeyValuePair<string, string> garvaTo = otherInfoItems.FirstOrDefault(x => x.Key == "garvaToHeaderFound");

            if (!IncludeUriRule.IsMatch(uri))
            {
                return; // It's not our endpoint so we're not interested in it
            }

            // rule to remove requests that weren't seen by the GarvaTo application 
            if (string.Equals(garvaTo.Value, "false", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // A JSON parse failure on a 200 or 404 is put down to a WiFi sign-in page; it gets a
            // warning and is not stored.
            if (ex is JsonReaderException)
            {
                if (statusCode.Value == HttpStatusCode.OK.ToString() || statusCode.Value == HttpStatusCode.NotFound.ToString()) // Bart responds with 200 and the gateway responds with 404 when the login details are invalid. Analysis found that the same JsonReaderException is seen when both these occur so I believe this may be caused by the bad credentials
                {
                    GarvaTo.Features.Utilities.Logging.Logger.Warning(this, "API request failed due to WiFi gateway authentication page", new object[0]); // We shouldn't be sending requests if the auth login is still in the process of handling the login, but if this block is going to unexpected code occuring then this line will be useful in determining what happened
                    return;
                }
            }

            // Timeouts are expected when on poor data connection and it's hard for us to be able to differentiate between a timeout indicating a problem and 
            // a timeout on a poor data connection. From analysis I believe there will be false positives coming through from the 502s and 302s so I have decided to include them here.
            // There wasn't any evidence to suggest that 500 errors are false positives so I have not included these so that we can diagnose.
            if (
                statusCode.Value == HttpStatusCode.RequestTimeout.ToString() ||
                statusCode.Value == HttpStatusCode.GatewayTimeout.ToString() ||
                statusCode.Value == HttpStatusCode.BadGateway.ToString() || // BadRequests come in waves where there can be hundreds of them impacting only a few users for a day or more, the only real factor that could be causing it is the users data configuration. Because of this they are not really useful and are causing alert events so I chose to not log these
                statusCode.Value == HttpStatusCode.Redirect.ToString() // Error seems to be related to the custom error pages e.g. ExcludeNotFoundUriRule and the client seems to handle this well apart from creating an exception. Because these are within our network services there's nothing we can do about them anyway.
                )
            {
                return;
            }

            // 404s are dropped only for the endpoints in ExcludeNotFoundUriRule; other 404s are
            // stored.
            if (statusCode.Value == HttpStatusCode.NotFound.ToString() && ExcludeNotFoundUriRule.IsMatch(uri))
            {
                return;
            }

            if (statusCode.Value == HttpStatusCode.BadRequest.ToString() && Regex.IsMatch(uri, "radio/stations"))
            {
                return;
            }

            if (statusCode.Value == HttpStatusCode.Unauthorized.ToString() && Regex.IsMatch(uri, "/collection/"))
            {
                // Sometimes the collection returns a 401. This is most likely caused by the invalidated credentials being passed up before being cleared when signing out/changing credentials etc
                return;
            }

            if (statusCode.Value == HttpStatusCode.Forbidden.ToString() && Regex.IsMatch(uri, "/ads"))
            {
                // Sometimes at the end of mixes the 'AdSession' returns a 
                // Ad plan does not match.
                return;
            }

            if (statusCode.Value == HttpStatusCode.Conflict.ToString() && Regex.IsMatch(uri, "/token"))
            {
                //409 conflict when signed out then signed in responses to token request return 409
                return;
            }

            // "Timeout" is not an HttpStatusCode name, so this matches a separately supplied
            // status value.
            if (string.Equals(statusCode.Value, "Timeout", StringComparison.OrdinalIgnoreCase))
            {
                //Request timeouts provide misleading exception data.
                return;
            }

            // Wrap exceptions that aren't API exceptions but indicate that a HTTP response was received with an exception that indicates this
            Exception exceptionToUse = ex;

            // Transport and API exceptions that carry a status code are wrapped so the report
            // message names it, e.g. "NotFound response received by client". The original is kept
            // as the inner exception.
            if (ex is HttpRequestException || ex is WebException || ex is ApiCallFailedException || ex is ApiCallCancelledException)
            {
                if (!string.IsNullOrEmpty(statusCode.Value))
                {
                    exceptionToUse = new WebException(string.Format(CultureInfo.InvariantCulture, "{0} response received by client", statusCode.Value), ex);
                }
            }

            // Discard query string from URI
            int queryPosition = uri.IndexOf('?');
            // Requires queryPosition > 0, so a '?' at index 0 leaves the uri whole.
            string uriToUse = queryPosition > 0 ? uri.Substring(0, queryPosition) : uri;
            // GUID-shaped or all-digit segments become [id] so reports group by endpoint.
            // "/users/123/x/" becomes "/users/[id]/x/". Both slashes are consumed, so "/a/1/2/"
            // becomes "/a/[id]/2/", and a trailing id with no closing slash is kept.
            uriToUse = Regex.Replace(uriToUse, @"/(([a-zA-Z0-9]{8})(-[a-zA-Z0-9]{4}){3}-([a-zA-Z0-9]{12})|\d+)/", "/[id]/");

            // LINQ Except has set semantics, so besides removing the header pair it also drops
            // duplicate pairs.
            List<KeyValuePair<string, string>> otherInfo = otherInfoItems.Except(new[] { garvaTo }).ToList();
            otherInfo.Add(new KeyValuePair<string, string>("shorturi", uriToUse));

            // The returned task is not awaited, so WriteException returns before the report is
            // written.
            this._errorLogStore.Value.LogAsync(exceptionToUse, ErrorCategory.ApiException, false, otherInfo.ToArray());
        }

        public void WriteLog(string component, string message, params object[] args)
        {
            Logger.Debug(component, message, args);
        }
    }
}

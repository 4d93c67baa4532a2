/*
 * Filters API exceptions and forwards only those worth recording to a lazily created error log
 * store; all other messages go to the debug logger. WriteException reads the status code, URI and
 * header flag from the caller's key/value items, then returns early for anything off the included
 * hosts, lacking the expected header, known to be harmless or timeout related. What remains may be
 * wrapped in a WebException naming the status code. It is then logged with the remaining items
 * plus a short URI that has its query string removed and identifier segments masked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Private.Settings;
using Newtonsoft.Json;

namespace Nokia.Music.Features.Errors
{
    /// <summary>
    /// Provides operations for logging details of exceptions and messages.
    /// </summary>
    public class ApiLogger : IClientLogger
    {
        /// <summary>
        /// Used only for NotFound responses: paths such as "/devices/", "/users/{hex
        /// id}/products/", "/variants" or "/ads" are expected to 404 and are not logged.
        /// </summary>
        private static readonly Regex ExcludeNotFoundUriRule = new Regex("/(subscriptions|devices|relationships|home|lyrics|mix/sessions|mix/adsessions|clients|users/[0-9a-f\\-]+/products)/|creators/images|/variants|/ads", RegexOptions.IgnoreCase);
        /// <summary>
        /// Gate for all logging: a URI that does not match here is never recorded, including an
        /// empty one.
        /// </summary>
        private static readonly Regex IncludeUriRule = new Regex("s?api.(ent.provider.example|radio.example)", RegexOptions.IgnoreCase);
        
        private readonly Lazy<IErrorLogStore> _errorLogStore;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiLogger"/> class.
        /// 
        /// </summary>
        /// <param name="errorLogStore">The error log store.</param>
        public ApiLogger(Lazy<IErrorLogStore> errorLogStore)
        {
            _errorLogStore = errorLogStore;
        }

        /// <summary>
        /// Logs the specified exception.
        /// 
        /// </summary>
        /// <param name="ex">The <see cref="T:System.Exception"/> to log.</param><param name="otherInfoItems">Other items of information associated with the exception.</param>
        public void WriteException(Exception ex, params KeyValuePair<string, string>[] otherInfoItems)
        {
            if (ex == null)
                return;

            if (ex is NetworkLimitedException)
                return;

            // When a key is absent, FirstOrDefault yields a default pair whose Value is null, so
            // every later status comparison simply fails instead of throwing.
            var statusCode = otherInfoItems.FirstOrDefault(x=>x.Key=="statusCode");
            // Null becomes empty so the regex calls and IndexOf below never receive null.
            var uriPath = otherInfoItems.FirstOrDefault(x=>x.Key=="uri").Value ?? string.Empty;
            var garvaToHeaderFound = otherInfoItems.FirstOrDefault(x=>x.Key=="garvaToHeaderFound");

            if (!IncludeUriRule.IsMatch(uriPath)) return;

            // Only an explicit "false" suppresses logging; a missing flag lets the exception
            // through.
            if (string.Equals(garvaToHeaderFound.Value, "false", StringComparison.OrdinalIgnoreCase)) return;

            //WiFi gateway authentication node sometimes responds with a 200 or 404 to anything that may occur on slow network connections
            if (ex is JsonReaderException)
            {
                // Status values are compared with HttpStatusCode enum names such as "OK" and
                // "NotFound", so callers must pass the name, not the numeric code.
                if (statusCode.Value == HttpStatusCode.OK.ToString()
                    || statusCode.Value == HttpStatusCode.NotFound.ToString())
                {
                    Logger.Warning(this, "API request failed due to WiFi gateway authentication page");
                    return;
                }
            }

            if
                (
                    statusCode.Value == HttpStatusCode.RequestTimeout.ToString()
                    || statusCode.Value == HttpStatusCode.GatewayTimeout.ToString()
                    || statusCode.Value == HttpStatusCode.BadGateway.ToString()
                )
            {
                return;
            }

            if (statusCode.Value == HttpStatusCode.NotFound.ToString() && ExcludeNotFoundUriRule.IsMatch(uriPath))
            {
                return;
            }

            if (statusCode.Value == HttpStatusCode.BadRequest.ToString() && Regex.IsMatch(uriPath, "radio/stations"))
            {
                return;
            }

            if (statusCode.Value == HttpStatusCode.Unauthorized.ToString() && Regex.IsMatch(uriPath, "/collection/"))
            {
                return;
            }

            if (statusCode.Value == HttpStatusCode.Forbidden.ToString() && Regex.IsMatch(uriPath, "/ads"))
            {
                return;
            }

            if (statusCode.Value == HttpStatusCode.Conflict.ToString() && Regex.IsMatch(uriPath, "/token"))
            {
                return;
            }

            if (statusCode.Value == HttpStatusCode.Found.ToString() && Regex.IsMatch(uriPath, "creators/images"))
            {
                return;
            }

            // Covers a "Timeout" status string that is not an HttpStatusCode name.
            if (string.Equals(statusCode.Value, "Timeout", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            var exception = ex;

            if (ex is HttpRequestException || ex is WebException || ex is ApiCallFailedException || ex is ApiCallCancelledException)
            {
                if (!string.IsNullOrEmpty(statusCode.Value))
                {
                    // For example, a status of "InternalServerError" gives the message
                    // "InternalServerError response received by client", with the original kept as
                    // the inner exception.
                    exception = new WebException(string.Format("{0} response received by client", statusCode.Value), ex);
                }
            }

            var queryStringIndex = uriPath.IndexOf('?');

            // The test is greater than zero, so a '?' at index 0 leaves the path unchanged. For
            // example, "/users/42/tracks?page=2" becomes "/users/42/tracks".
            var cleanUriPath = queryStringIndex > 0 ? uriPath.Substring(0, queryStringIndex) : uriPath;
            // Slash-delimited GUID-shaped or all-digit segments become "/[id]/", turning
            // "/users/42/tracks" into "/users/[id]/tracks" so similar failures group together.
            cleanUriPath = Regex.Replace(cleanUriPath, "/(([a-zA-Z0-9]{8})(-[a-zA-Z0-9]{4}){3}-([a-zA-Z0-9]{12})|\\d+)/", "/[id]/");

            // Drops the header flag pair. Except also removes any duplicate pairs from the items.
            var otherInfo = otherInfoItems.Except(new[] { garvaToHeaderFound }).ToList();

            otherInfo.Add(new KeyValuePair<string, string>("shorturi", cleanUriPath));

            _errorLogStore.Value.LogAsync(exception, ErrorCategory.ApiException, fatal: false, otherInfo: otherInfo.ToArray());
        } 

        /// <summary>
        /// Logs the specified string with optional format string objects.
        /// 
        /// </summary>
        /// <param name="component"><see cref="T:System.Object"/> that the message relates to</param><param name="message">String to log</param><param name="args">Format string arguments</param>
        public void WriteLog(string component, string message, params object[] args)
        {
            // Messages are only written at debug level and never reach the error log store.
            Logger.Debug(component, message, args);
        }
    }
}

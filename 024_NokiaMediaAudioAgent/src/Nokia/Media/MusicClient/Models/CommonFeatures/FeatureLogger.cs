using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Nokia.Media.AudioAgent.Core.DependencyInjection;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Music;
using Nokia.Music.Private.Settings;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.MusicClient.Models.CommonFeatures
{
    /// <summary>
    /// Filters failed service calls before passing them to the music client logger; most rules
    /// match on the "statusCode" and "uri" items a caller supplies, so a call without them is only
    /// checked against the exception type and an empty URI.
    /// </summary>
    public class FeatureLogger : IClientLogger
    {
        private readonly IMusicClientLogger _musicClientLogger;

        /// <summary>
        /// 404 responses from these endpoints are dropped silently; the match is case-insensitive
        /// and needs a slash on both sides, so "/home/" matches but "/homes/" does not.
        /// </summary>
        private static readonly Regex ExcludeNotFoundUriRule =
            new Regex(
                "/(subscriptions|devices|relationships|home|lyrics|mix/sessions|users/[0-9a-f\\-]+/products)/",
                RegexOptions.IgnoreCase);

        /// <summary>
        /// Failures from log upload calls are never logged, which keeps a failing log call from
        /// logging itself again.
        /// </summary>
        private static readonly Regex ExcludeUriRule = new Regex("/logs/", RegexOptions.IgnoreCase);

        public FeatureLogger(IMusicClientLogger musicClientLogger)
        {
            _musicClientLogger = musicClientLogger;
        }

        /// <summary>
        /// Writes an exception to the service log
        /// </summary>
        /// <param name="ex">The exception instance</param>
        /// <param name="otherInfoItems">Any other relevant info.</param>
        public void WriteException(Exception ex, params KeyValuePair<string, string>[] otherInfoItems)
        {
            // A null exception is ignored rather than logged with an empty payload.
            if (ex == null)
            {
                return; // exclude logging uncaught exception by null
            }

            // When no "statusCode" item is supplied, the default pair has a null Value, so every
            // status comparison below is false.
            var statusCodePair = otherInfoItems.FirstOrDefault(x => x.Key == "statusCode");
            // A missing "uri" item becomes an empty string so the regex checks never get null.
            var uriString =
                otherInfoItems.FirstOrDefault(x => x.Key == "uri").Value ??
                string.Empty; // request URI

            // determines whether the exception should be logged or not
            if (ExcludeUriRule.IsMatch(uriString))
            {
                return;
            }

            // if the error code is 200, it's not an error but it's due to gateway authentication
            if (ex is JsonReaderException)
            {
                // Status codes are compared as decimal strings, e.g. HttpStatusCode.NotFound gives
                // "404".
                if (statusCodePair.Value == ((int) HttpStatusCode.OK).ToString() ||
                    statusCodePair.Value == ((int) HttpStatusCode.NotFound).ToString())
                {
                    Logger.Warning(this, "API request failed due to WiFi gateway authentication page");
                    return;
                }
            }

            // error response 404 shouldn't be logged - exclude specific requests
            if (statusCodePair.Value == ((int) HttpStatusCode.NotFound).ToString() &&
                ExcludeNotFoundUriRule.IsMatch(uriString))
            {
                return;
            }

            // error response 400 shouldn't be logged - exclude specific requests
            if (statusCodePair.Value == ((int) HttpStatusCode.BadRequest).ToString() &&
                Regex.IsMatch(uriString, "radio/stations"))
            {
                return;
            }

            // error response 401 shouldn't be logged - exclude specific requests
            if (statusCodePair.Value == ((int) HttpStatusCode.Unauthorized).ToString() &&
                Regex.IsMatch(uriString, "/collection/"))
            {
                return;
            }

            // Cancellation token triggered a timeout
            // That is handled through the ui
            if (statusCodePair.Value == "Timeout")
            {
                return;
            }

            // format no response errors further
            var innerException = ex;
            // Other exception types are logged unwrapped, even when a status code is present.
            if (ex is HttpRequestException || ex is WebException || ex is ApiCallFailedException ||
                ex is ApiCallCancelledException)
            {
                if (!string.IsNullOrEmpty(statusCodePair.Value))
                {
                    // The original exception becomes the inner exception, so it stays available to
                    // the log, e.g. "503 response received by client".
                    innerException = new WebException(
                        string.Format("{0} response received by client", statusCodePair.Value), ex);
                }
            }

            // The full otherInfoItems set is sent on, including the uri and statusCode items used
            // for filtering.
            _musicClientLogger.LogAsync(innerException, ClientLogCategory.CommonApiException, false,
                otherInfoItems);
        }

        /// <summary>
        /// Write non important log
        /// </summary>
        /// <param name="component">The component or context from where the log is written</param>
        /// <param name="message">Short description</param>
        /// <param name="args">Optional format args</param>
        public void WriteLog(string component, string message, params object[] args)
        {
        }

        /// <summary>
        /// Any failure here, including a missing "userHistoryData" entry, is only written as a
        /// local warning and never thrown.
        /// </summary>
        private void LogUserHistoryDeviceIdExceptionInfo()
        {
            try
            {
                string[] userHistoryData =
                    Kernel_Serialiser.Get().Deserialize<string[]>("userHistoryData");
                _musicClientLogger.LogInfoAsync("UserHistory DeviceId null, logging saved UserEvents",
                    ClientLogCategory.KnownException, string.Join(System.Environment.NewLine, userHistoryData));
            }
            catch (Exception exception)
            {
                Logger.Warning(this, "Exception when logging deviceId issue: {0}", exception);
            }
        }
    }
}

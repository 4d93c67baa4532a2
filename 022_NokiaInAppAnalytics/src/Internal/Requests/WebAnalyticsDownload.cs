namespace Nokia.InAppAnalytics.Internal.Requests
{
    using System;
    using System.IO;
    using System.Net;

    using Nokia.InAppAnalytics.Internal.Logging;

    /// <summary>
    /// Web Analytics Request for downloading analytics data from the servers.
    /// </summary>
    internal class WebAnalyticsDownload : WebAnalyticsRequest
    {
        /// <summary>
        /// Initializes a new instance of the WebAnalyticsDownload class.
        /// </summary>
        /// <param name="request">The http web request.</param>
        public WebAnalyticsDownload(HttpWebRequest request)
            : this(request, DateTime.UtcNow)
        {
        }

        /// <summary>
        /// Initializes a new instance of the WebAnalyticsDownload class.
        /// </summary>
        /// <param name="request">The http web request.</param>
        /// <param name="startTimeUtc">The UTC time that this request began.</param>
        public WebAnalyticsDownload(HttpWebRequest request, DateTime startTimeUtc)
            : base(request, startTimeUtc)
        {
        }

        /// <summary>
        /// Read all data contained in the asynchronous result.
        /// </summary>
        /// <param name="asyncResult">The I/O callback state.</param>
        /// <param name="statusCode">An HTTP status code, OK for success.</param>
        /// <returns>The json data string from the server.</returns>
        public string ReadAllData(IAsyncResult asyncResult, out HttpStatusCode? statusCode)
        {
            string jsonData = null;
            // The status code is set by the base request even when no response is returned.
            HttpWebResponse response = this.EndGetResponse(asyncResult, out statusCode);

            // A null response gives a null result, and the caller should rely on statusCode.
            if (null != response)
            {
                using (Stream responseStream = response.GetResponseStream())
                using (StreamReader streamReader = new StreamReader(responseStream))
                {
                    // Reads the whole body as text using StreamReader's default encoding
                    // detection.
                    jsonData = streamReader.ReadToEnd();
                }
            }

            // The full downloaded payload is written to the log.
            LoggingManager.Info(LogCategory.WebRequests, "Download Captured:{0}{1}{0}", Environment.NewLine, jsonData);

            return jsonData;
        }
    }
}

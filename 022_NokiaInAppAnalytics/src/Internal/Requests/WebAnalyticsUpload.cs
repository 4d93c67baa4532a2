namespace Nokia.InAppAnalytics.Internal.Requests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;    

    using Nokia.InAppAnalytics.Internal.Storage;

    /// <summary>
    /// Web Analytics Request for uploading analytics data to the servers.
    /// </summary>
    internal class WebAnalyticsUpload : WebAnalyticsRequest
    {
        /// <summary>
        /// Holds the upload payload.
        /// </summary>
        private readonly JSONAnalytics jsonData;

        /// <summary>
        /// The file names that back the cached event data.
        /// </summary>
        /// <remarks>Duplicates content of <see cref="JSONAnalytics.SourceFiles"/> for ease of use with respect the encapsulation boundaries.</remarks>
        private readonly List<string> cacheDataFileNames;

        /// <summary>
        /// Initializes a new instance of the WebAnalyticsUpload.
        /// </summary>
        /// <param name="request">The http web request.</param>
        /// <param name="analyticsData">The cached analytics requested to be uploaded.</param>
        public WebAnalyticsUpload(HttpWebRequest request, JSONAnalytics analyticsData)
            : this(request, analyticsData, DateTime.UtcNow)
        {
        }

        /// <summary>
        /// Initializes a new instance of the WebAnalyticsUpload.
        /// </summary>
        /// <param name="request">The http web request.</param>
        /// <param name="analyticsData">The cached analytics requested to be uploaded.</param>
        /// <param name="startTimeUtc">The UTC time that this request began.</param>
        private WebAnalyticsUpload(HttpWebRequest request, JSONAnalytics analyticsData, DateTime startTimeUtc)
            : this(request, analyticsData, startTimeUtc, analyticsData.SourceFiles)
        {
        }

        /// <summary>
        /// Initializes a new instance of the WebAnalyticsUpload.
        /// </summary>
        /// <param name="request">The http web request.</param>
        /// <param name="analyticsData">The analytics data.</param>
        /// <param name="startTimeUtc">The UTC time that this request began.</param>
        /// <param name="eventDataFiles">List of eventdata files involved.</param>
        private WebAnalyticsUpload(HttpWebRequest request, JSONAnalytics analyticsData, DateTime startTimeUtc, List<string> eventDataFiles)
            : base(request, startTimeUtc)
        {
            // The file list is kept alongside the payload so the files can be purged or retained
            // after the request finishes.
            this.jsonData = analyticsData;
            this.cacheDataFileNames = eventDataFiles;
        }

        /// <summary>
        /// Requests to flush event data to the server.
        /// </summary>
        /// <param name="asynchronousResult">The async result for the stream request.</param>
        /// <param name="data">The data, normally json uploaded to the server.</param>
        public void SetRequestBody(IAsyncResult asynchronousResult, byte[] data)
        {
            // Ends the asynchronous stream request started by the caller. The whole body is
            // written in one call.
            using (Stream stream = this.EndGetRequestStream(asynchronousResult))
            {
                stream.Write(data, 0, data.Length);
                stream.Flush();
                // Close is also done by Dispose at the end of the using block. Calling it here
                // flushes the body before the request continues.
                stream.Close();
            }
        }

        /// <summary>
        /// Remove any serialized events from memory.
        /// </summary>
        public void PurgeCachedFiles()
        {
            // A null or empty list skips the store call entirely.
            if (null != this.cacheDataFileNames && this.cacheDataFileNames.Count > 0)
            {
                // Deletes the backing cache files. Call this only after a successful upload,
                // because EventDataFiles is what keeps the data on failure.
                AnalyticsDataCacheStore.Purge(this.cacheDataFileNames);
            }
        }

        /// <summary>
        /// Gets the list of cached event data file names.
        /// </summary>
        /// <remarks>Needed by the monitor upon a POST failure to maintain persisted event data.</remarks>
        public List<string> EventDataFiles
        {
            get
            {
                // Returns the same list instance the upload holds, not a copy.
                return this.cacheDataFileNames;
            }
        }

        /// <summary>
        /// Gets the json analytics data.
        /// </summary>
        public JSONAnalytics AnalyticsData
        {
            get
            {
                return this.jsonData;
            }
        }
    }
}

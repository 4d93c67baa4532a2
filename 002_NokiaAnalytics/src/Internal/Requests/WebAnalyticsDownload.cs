using Nokia.Analytics.Internal.Requests;
using System;
using System.Linq;
using System.Net;
using System.IO;

namespace Nokia.Analytics.Internal.Requests
{
    /// <summary>
    /// Encapsulates a request to download data from a url.
    /// </summary>
    internal class WebAnalyticsDownload : WebAnalyticsRequest
    {
        #region Instance constructors

        /// <summary>
        /// Gets a new instance of <see cref="WebAnalyticsDownload" />
        /// </summary>
        /// <param name="request"><see cref="HttpWebRequest"/>.</param>
        /// <exception cref="ArgumentNullException">Thrown when the argument is null.</exception>
        public WebAnalyticsDownload(HttpWebRequest request)
            : this(request, DateTime.UtcNow)
        {
        }

        /// <summary>
        /// Gets a new instance of <see cref="WebAnalyticsDownload" />
        /// </summary>
        /// <param name="request"><see cref="HttpWebRequest"/>.</param>
        /// <param name="startTimeUtc">The start time.</param>
        /// <exception cref="ArgumentNullException">Thrown when the argument is null.</exception>
        public WebAnalyticsDownload(HttpWebRequest request, DateTime startTimeUtc)
            : base(request, startTimeUtc)
        {
        }

        #endregion
        #region Instance methods

        /// <summary>
        /// Reads all the data.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        /// <param name="statusCode">The status code.</param>
        /// <returns></returns>
        public string ReadAllData(IAsyncResult asyncResult, out Nullable<HttpStatusCode> statusCode)
        {
            string responseText = null;
            // A null response leaves responseText null, so callers must handle a null result as well as
            // the status code.
            HttpWebResponse response = this.EndGetResponse(asyncResult, out statusCode);
            if (response != null)
            {
                // Disposing the reader also closes the response stream; the outer using only
                // matters if the reader constructor throws.
                using (Stream responseStream = response.GetResponseStream())
                {
                    using (StreamReader sReader = new StreamReader(responseStream))
                    {
                        // ReadToEnd buffers the whole body in memory, and the reader guesses the
                        // encoding from any byte order mark, falling back to UTF-8.
                        responseText = sReader.ReadToEnd();
                    }
                }
            }
            return responseText;
        }

        #endregion
    }
}

namespace Nokia.Utilities.Network
{
    #region Using Directives

    using System;
    using System.Net;

    using Nokia.Utilities.Compression;

    #endregion

    /// <summary>
    /// A wrapper to <see cref="System.Net.WebResponse"/> containing a response from a web resource.
    /// </summary>
    public class WebResponse : IWebResponse, IDisposable
    {
        #region Constants and Fields

        /// <summary>
        /// The web response.
        /// </summary>
        private readonly System.Net.WebResponse webResponse;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WebResponse"/> class.
        /// </summary>
        /// <param name="webResponse">
        /// The web response.
        /// </param>
        internal WebResponse(System.Net.WebResponse webResponse)
        {
            if (webResponse == null)
            {
                throw new ArgumentNullException("webResponse");
            }

            // Close and Dispose are passed straight to this wrapped response.
            this.webResponse = webResponse;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the content length of data being received.
        /// </summary>
        public long ContentLength
        {
            get
            {
                return this.webResponse.ContentLength;
            }
        }

        /// <summary>
        /// Gets the content type of the data being received.
        /// </summary>
        public string ContentType
        {
            get
            {
                return this.webResponse.ContentType;
            }
        }

        /// <summary>
        /// Gets the collection of header name/value pairs associated with the response.
        /// </summary>
        public WebHeaderCollection Headers
        {
            get
            {
                return this.webResponse.Headers;
            }
        }

        /// <summary>
        /// Gets the URI that provided the response.
        /// </summary>
        public Uri ResponseUri
        {
            get
            {
                return this.webResponse.ResponseUri;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the current instance supports headers.
        /// </summary>
        public bool SupportsHeaders
        {
            get
            {
                return this.webResponse.SupportsHeaders;
            }
        }

        #endregion

        #region Implemented Interfaces

        #region IDisposable

        /// <summary>
        /// Closes the response stream.
        /// </summary>
        public void Close()
        {
            this.webResponse.Close();
        }

        /// <summary>
        /// Releases the unmanaged resources and optionally releases the managed resources.
        /// </summary>
        public void Dispose()
        {
            this.webResponse.Dispose();
        }

        /// <summary>
        /// Returns the data stream from the Internet resource.
        /// </summary>
        /// <returns>
        /// A stream containing the response from the Internet resource, null if failing.
        /// </returns>
        public System.IO.Stream GetResponseStream()
        {
            var gzip = false;
            // Gzip is detected unless ContentLength is zero. A zero-length response comes back
            // raw, even with a gzip header. This wrapper never
            // applies deflate.
            if (this.ContentLength != 0 && this.Headers != null && this.Headers.Count > 0)
            {
                var contentencoding = this.Headers["Content-Encoding"];
                // A case-insensitive substring match, so any Content-Encoding value containing
                // "gzip" counts.
                gzip = (contentencoding != null
                        && contentencoding.IndexOf("gzip", StringComparison.OrdinalIgnoreCase) > -1);
            }

            // Any exception while getting or wrapping the stream is swallowed, and null is
            // returned. Callers must check for null.
            try
            {
                return gzip
                    ? new GZipStream(this.webResponse.GetResponseStream(), CompressionMode.Decompress)
                    : this.webResponse.GetResponseStream();
            }
            catch (Exception)
            {
            }

            return null;
        }

        #endregion

        #endregion
    }
}

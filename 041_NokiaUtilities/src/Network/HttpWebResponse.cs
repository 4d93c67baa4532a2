namespace Nokia.Utilities.Network
{
    #region Using Directives

    using System;
    using System.Net;

    using Nokia.Utilities.Compression;

    #endregion

    /// <summary>
    /// A wrapper to <see cref="System.Net.HttpWebResponse"/> containing a response from an HTTP resource.
    /// </summary>
    public class HttpWebResponse : IHttpWebResponse, IWebResponse, IDisposable
    {
        #region Constants and Fields

        /// <summary>
        /// The http web response.
        /// </summary>
        private readonly System.Net.HttpWebResponse httpWebResponse;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpWebResponse"/> class.
        /// </summary>
        /// <param name="httpWebResponse">
        /// The http web response.
        /// </param>
        internal HttpWebResponse(System.Net.HttpWebResponse httpWebResponse)
        {
            if (httpWebResponse == null)
            {
                throw new ArgumentNullException("httpWebResponse");
            }

            // Close, Dispose and every property are passed straight to this wrapped response.
            this.httpWebResponse = httpWebResponse;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the content length of data being received.
        /// </summary>
        /// <returns>
        /// The number of bytes returned from the Internet resource.
        /// </returns>
        public long ContentLength
        {
            get
            {
                return this.httpWebResponse.ContentLength;
            }
        }

        /// <summary>
        /// Gets the content type of the data being received.
        /// </summary>
        /// <returns>
        /// A <see cref="string"/> that contains the content type of the response.
        /// </returns>
        public string ContentType
        {
            get
            {
                return this.httpWebResponse.ContentType;
            }
        }

        /// <summary>
        /// Gets the cookies that are associated with this response.
        /// </summary>
        /// <returns>
        /// A <see cref="CookieCollection"/> that contains the cookies that are associated with this response.
        /// </returns>
        public CookieCollection Cookies
        {
            get
            {
                return this.httpWebResponse.Cookies;
            }
        }

        /// <summary>
        /// Gets the collection of header name/value pairs associated with the response.
        /// </summary>
        /// <returns>
        /// A <see cref="WebHeaderCollection"/> that contains the header information from the remote server. If no response is available, 
        /// this property will return the response headers.
        /// </returns>
        public WebHeaderCollection Headers
        {
            get
            {
                return this.httpWebResponse.Headers;
            }
        }

        /// <summary>
        /// Gets the method that is used to return the response.
        /// </summary>
        /// <returns>
        /// A <see cref="string"/> that contains the HTTP method that is used to return the response.
        /// </returns>
        public string Method
        {
            get
            {
                return this.httpWebResponse.Method;
            }
        }

        /// <summary>
        /// Gets the URI of the Internet resource that responded to the request.
        /// </summary>
        /// <returns>
        /// The URI of the Internet resource that gives the response.
        /// </returns>
        public Uri ResponseUri
        {
            get
            {
                return this.httpWebResponse.ResponseUri;
            }
        }

        /// <summary>
        /// Gets the status of the response.
        /// </summary>
        /// <returns>
        /// One of the <see cref="HttpStatusCode"/> values.
        /// </returns>
        public HttpStatusCode StatusCode
        {
            get
            {
                return this.httpWebResponse.StatusCode;
            }
        }

        /// <summary>
        /// Gets the status description returned with the response.
        /// </summary>
        /// <returns>
        /// A <see cref="string"/> that describes the response status.
        /// </returns>
        public string StatusDescription
        {
            get
            {
                return this.httpWebResponse.StatusDescription;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the current instance supports headers.
        /// </summary>
        /// <returns>
        /// true if the response supports headers; otherwise, false.
        /// </returns>
        public bool SupportsHeaders
        {
            get
            {
                return this.httpWebResponse.SupportsHeaders;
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
            this.httpWebResponse.Close();
        }

        /// <summary>
        /// Releases the unmanaged resources and optionally releases the managed resources.
        /// </summary>
        public void Dispose()
        {
            this.httpWebResponse.Dispose();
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
            var deflate = false;
            // ContentLength is not checked here, so a response of unknown length is still
            // decompressed when its header asks for it.
            if (this.Headers != null && this.Headers.Count > 0)
            {
                var contentencoding = this.Headers["Content-Encoding"];
                // Both checks are case-insensitive substring matches on the same header value, so
                // one value can set both flags.
                gzip = (contentencoding != null
                        && contentencoding.IndexOf("gzip", StringComparison.OrdinalIgnoreCase) > -1);
                deflate = (contentencoding != null
                           && contentencoding.IndexOf("deflate", StringComparison.OrdinalIgnoreCase) > -1);
            }

            // Any exception while getting or wrapping the stream is swallowed, and null is
            // returned. Callers must check for null.
            try
            {
                // Gzip is tested first. If the header names both gzip and deflate, only the gzip
                // layer is removed.
                if (gzip)
                {
                    return new GZipStream(this.httpWebResponse.GetResponseStream(), CompressionMode.Decompress);
                }

                if (deflate)
                {
                    return new DeflateStream(
                        this.httpWebResponse.GetResponseStream(), 
                        CompressionMode.Decompress);
                }

                // With no recognised encoding, the body is returned exactly as received.
                return this.httpWebResponse.GetResponseStream();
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

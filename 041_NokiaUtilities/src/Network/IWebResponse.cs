namespace Nokia.Utilities.Network
{
    using System;
    using System.IO;
    using System.Net;

    /// <summary>
    /// Wrapper for WebResponse
    /// </summary>
    public interface IWebResponse : IDisposable
    {
        /// <summary>
        /// Gets the content length of data received in the response.
        /// </summary>
        long ContentLength { get; }

        /// <summary>
        /// Gets the content type of the response.
        /// </summary>
        string ContentType { get; }

        /// <summary>
        /// Gets a collection of header name/value pairs associated with the response.
        /// </summary>
        WebHeaderCollection Headers { get; }

        /// <summary>
        /// Gets the URI that actually responded to the request.
        /// </summary>
        Uri ResponseUri { get; }

        /// <summary>
        /// Gets whether the service supports retrieving header information from the response.
        /// </summary>
        bool SupportsHeaders { get; }

        /// <summary>
        /// Closes the response stream.
        /// </summary>
        void Close();

        /// <summary>
        /// Returns the data stream from the Internet resource.
        /// </summary>
        /// <returns>The data stream from the resource</returns>
        Stream GetResponseStream();
    }
}

using System;
using System.Net;

namespace Nokia.DeviceHub.Discovery.Common
{
    /// <summary>
    /// IWebClient
    /// </summary>
    public interface IWebClient
    {
        /// <summary>
        /// Download string completed event.
        /// </summary>
        event DHDownloadStringCompletedEventHandler DownloadStringCompleted;

        /// <summary>
        /// Upload string completed event.
        /// </summary>
        event DHUploadStringCompletedEventHandler UploadStringCompleted;

        /// <summary>
        /// Check whether it's busy to send request currently or not.
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// Query string request http header
        /// </summary>
        WebHeaderCollection Headers { get; }

        /// <summary>
        /// Download string request asynchronously.
        /// </summary>
        /// <param name="address">Uri address</param>
        /// <param name="userToken">Used token object</param>
        void DownloadStringAsync(Uri address, object userToken);

        /// <summary>
        /// Upload string request asynchronously.
        /// </summary>
        /// <param name="address">Uri address</param>
        /// <param name="content">Content to upload</param>
        /// <param name="userToken">Used token object</param>
        void UploadStringAsync(Uri address, string content, object userToken);

        /// <summary>
        /// Cancel async transaction in progress.
        /// </summary>
        void CancelAsync();

        /// <summary>
        /// Reset web client.
        /// </summary>
        void Reset();
    }
}

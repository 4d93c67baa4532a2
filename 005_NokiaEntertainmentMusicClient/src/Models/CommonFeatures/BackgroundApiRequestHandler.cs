/*
 * Sends API requests either through the base handler or, when the app is not visible and the
 * command is a GET, as a background transfer into a temporary file. The background path copies the
 * transfer's response headers into a WebHeaderCollection, hands them to the command, and derives a
 * server time offset from them. It then decompresses the body itself when it is gzip-encoded and
 * converts the text through the callback. Any exception on that path becomes an error response, so
 * the callback is called once at the end for both success and failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading.Tasks;
using Windows.Networking.BackgroundTransfer;
using Windows.Storage;
using Windows.Storage.Streams;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Music;
using Nokia.Music.Commands;
using Nokia.Music.Internal;
using Nokia.Music.Internal.Request;

namespace Nokia.Entertainment.Music.Client.Models.CommonFeatures
{
    sealed class BackgroundApiRequestHandler : ApiRequestHandler
    {
        /// <summary>
        /// One group is shared by all instances and requests, since it is static and created once
        /// in the static constructor.
        /// </summary>
        private static readonly BackgroundTransferGroup TransferGroup;
        private readonly IVisibilityModel _visibilityModel;

        /// <summary>
        /// Sets the shared group to run its transfers in parallel; if setting the behavior throws,
        /// the failure is only written to debug output and the group keeps its existing behavior.
        /// </summary>
        static BackgroundApiRequestHandler()
        {
            TransferGroup = BackgroundTransferGroup.CreateGroup(typeof(BackgroundApiRequestHandler).Name);
            try
            {
                if (BackgroundTransferBehavior.Parallel != TransferGroup.TransferBehavior)
                {
                    TransferGroup.TransferBehavior = BackgroundTransferBehavior.Parallel;
                }
            }
            catch (Exception)
            {
                System.Diagnostics.Debug.WriteLine("WARNING: Windows.Networking.BackgroundTransfer.MaxConcurrentHttpConnectionsPerServer has not been set to a sufficiently high value.");
            }
        }

        public BackgroundApiRequestHandler(IVisibilityModel visibilityModel, IApiUriBuilder uriBuilder, IGzipHandler gzipHandler)
            : base(uriBuilder, gzipHandler)
        {
            _visibilityModel = visibilityModel;
        }

        /// <summary>
        /// Chooses between the raw file stream and a gzip-decompressing wrapper, based on the
        /// response headers.
        /// </summary>
        private Stream GetResponseStream(IRandomAccessStream responseStream, WebHeaderCollection webHeaderCollection)
        {
            var useGzip = false;
            
            if (webHeaderCollection != null && webHeaderCollection.Count > 0)
            {
                var contentEncoding = webHeaderCollection["Content-Encoding"];

                // The match is a case-insensitive substring test, so "GZIP" or "gzip, deflate"
                // both select decompression; a missing header or an empty collection leaves the
                // stream raw.
                useGzip = contentEncoding != null && contentEncoding.IndexOf("gzip", StringComparison.OrdinalIgnoreCase) > -1;
            }

            return useGzip ? new GZipStream(responseStream.AsStream(), CompressionMode.Decompress) : responseStream.AsStream();
        }
        
        public override async void SendRequestAsync<T>(MusicClientCommand command, IMusicClientSettings settings, List<KeyValuePair<string, string>> queryParams, IResponseCallback<T> callback, Dictionary<string, string> requestHeaders = null)
        {
            if (callback == null)
                throw new ArgumentNullException("callback");

            // The URI is built before the foreground/background choice, so a failure in BuildUri
            // happens on both paths.
            var uri = UriBuilder.BuildUri(command, settings, queryParams);

            // Background downloads are only supported indirectly supported for GET, so fall back to foreground
            // DeviceManager can also change app visibility indirectly via noa profile manager, so also check for server state
            if (_visibilityModel.IsCurrentlyVisible || command.Method != "GET")
            {
                base.SendRequestAsync(command, settings, queryParams, callback, requestHeaders);
                return;
            }

            Exception exception = null;
            string rawReponse = null;
            HttpStatusCode? statusCode = null;
            string contentTypeHeader = null;
            T data;

            try
            {
                // Downloads join the shared parallel group, so concurrent background requests are
                // not run one after another.
                var downloader = new BackgroundDownloader { TransferGroup = TransferGroup };

                if (requestHeaders != null)
                {
                    foreach (var keyValuePair in requestHeaders)
                    {
                        // Caller headers are applied first; Accept-Encoding is set after them.
                        downloader.SetRequestHeader(keyValuePair.Key, keyValuePair.Value);
                    }
                }
                
                // The gzip decompression is not properly handled by the background downloader, so decompress manually
                // https://connect.microsoft.com/VisualStudio/feedback/details/2010257/windows-phone-app-background-file-upload-and-download-do-not-support-header-on-gzip-deflate-compressed-http-content
                downloader.SetRequestHeader("Accept-Encoding", "gzip, deflate");

                // Guid-based names keep concurrent requests apart, so no two requests share one file.
                var responseFile = string.Format("TempResponse{0}.dat", Guid.NewGuid().ToString("N"));

                // This will overwrite any existing temp file which we want
                var tempFile = await ApplicationData.Current.TemporaryFolder.CreateFileAsync(
                    responseFile, CreationCollisionOption.ReplaceExisting);

                var downloadOperation = downloader.CreateDownload(uri, tempFile);
                // High priority and the Always cost policy let the transfer start promptly and
                // proceed whatever the network cost.
                downloadOperation.Priority = BackgroundTransferPriority.High;
                downloadOperation.CostPolicy = BackgroundTransferCostPolicy.Always;
                await downloadOperation.StartAsync();

                // Response information is read only after StartAsync completes, so headers and
                // status belong to the finished transfer.
                var ri = downloadOperation.GetResponseInformation();

                var webHeaderCollection = new WebHeaderCollection();
                foreach (var keyValuePair in ri.Headers)
                {
                    webHeaderCollection[keyValuePair.Key] = keyValuePair.Value;
                }

                // The command receives the final URI and the headers before the body is parsed, so
                // it still has them even if conversion later fails.
                command.SetAdditionalResponseInfo(new ResponseInfo(ri.ActualUri, webHeaderCollection));

                var stream = await tempFile.OpenReadAsync();

                // The status is set only after the transfer and file open succeed; if StartAsync
                // throws, the error response carries a null status and a null raw response.
                statusCode = (HttpStatusCode)ri.StatusCode;

                DeriveServerTimeOffset(webHeaderCollection);

                var contentTypeHeaderCollection = ri.Headers["Content-Type"];
                
                // NOTE: contentTypeHeaderCollection could be NULL so ContentType will be NULL

                contentTypeHeader = contentTypeHeaderCollection;
                
                // Disposing the wrapper ends the read; a gzip body without the header would reach
                // the converter as compressed bytes.
                using (var response = GetResponseStream(stream, webHeaderCollection))
                {
                    rawReponse = response.AsString();
                    // If conversion throws, rawReponse has already been filled, so the error
                    // response includes the text that failed to parse.
                    data = callback.ConvertFromRawResponse(rawReponse);
                }
            }
            catch (Exception ex)
            {
                // Any failure here, including header, file or conversion errors, turns into an
                // error Response with whatever status and raw text were gathered.
                exception = ex;
                data = default(T);
            }

            callback.Callback(
                exception == null
                    ? new Response<T>(statusCode, contentTypeHeader, data, command.RequestId)
                    : new Response<T>(statusCode, exception, rawReponse, command.RequestId));
        }
    }
}

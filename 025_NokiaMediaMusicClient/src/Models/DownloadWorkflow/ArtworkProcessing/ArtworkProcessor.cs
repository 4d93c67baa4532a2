using System;
using System.IO;
using System.Net;
using System.Windows;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Utilities.Network;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.MusicClient.Models.DownloadWorkflow.ArtworkProcessing
{
    /// <summary>
    /// Fetches the 200x200 artwork for a download, writes it to FileNameArtwork, and falls back to
    /// the bundled default image. The download always ends in ArtworkComplete unless it was failed
    /// or cancelled first.
    /// </summary>
    public sealed class ArtworkProcessor : ProcessorBase, IArtworkProcessor
    {
        /// <summary>
        /// Contains image to use if unable to resolve artwork
        /// </summary>
        private const string DefaultArtworkResource = "Models/DownloadWorkflow/ArtworkProcessing/DefaultArtwork300.png";

        [Inject]
        public IMusicClientLogger ClientLogger { private get; set; }

        [Inject]
        public IHttpWebRequestFactory HttpWebRequestFactory { private get; set; }

        [Inject]
        public ISerialiser Serialiser { private get; set; }

        /// <summary>
        /// Marks the download cancelled and dequeues it. A request that is still in flight then
        /// returns early in OnFetchArtworkComplete because the state is cancelled.
        /// </summary>
        public override bool TryRemove(IChangeDownload download)
        {
            if (!this.IsProcessing(download))
            {
                return false;
            }
            download.SetDownloadState(DownloadState.ZuneCanceled);
            this.DownloadProcessed(download);
            return true;
        }

        protected override bool ProcessNextCore(IChangeDownload download)
        {
            if (download == null)
            {
                throw new ArgumentNullException("download");
            }
            // Throws if Artwork200x200 is not an absolute URI.
            var uri = new Uri(download.Artwork200x200);

            var webRequest = this.HttpWebRequestFactory.Create();
            // SharedScreenCache.Delete won't delete JPEGs < 4K in size for some reason.
            // So just disable GZip in the hope that it's just useless compression
            // overhead of a small file but it magically lifts the size of the JPEG.
            webRequest.AllowGZip = false;
            // A 1970 If-Modified-Since asks the server for the full body, so a normal response is
            // 200 rather than 304.
            webRequest.Headers["If-Modified-Since"] = string.Format("{0:r}", new DateTime(1970, 1, 1));
            // The wrapper carries the request into the callback, because EndGetResponse must be
            // called on the same request object.
            var downloadRequestWrapper = new DownloadRequestWrapper(download, webRequest);

            webRequest.BeginGetResponse(uri, this.OnFetchArtworkComplete, downloadRequestWrapper);

            return true;
        }

        protected override void SetInitialPendingState(IChangeDownload download)
        {
            download.SetDownloadState(DownloadState.ArtworkPending);
        }

        private void OnFetchArtworkComplete(IAsyncResult asyncResult)
        {
            IHttpWebResponse httpWebResponse;
            var downloadRequestWrapper = (DownloadRequestWrapper)asyncResult.AsyncState;
            IChangeDownload download = downloadRequestWrapper.Download;
            // A cancelled download is already dequeued by TryRemove, so calling DownloadProcessed
            // again here would throw.
            if (download.DownloadState.IsFailureOrCancelledState())
            {
                return;
            }
            // EndGetResponse gives the error response, or null, on network or HTTP errors rather
            // than throwing. The response is disposed only after its stream has been read below.
            var webResponse = downloadRequestWrapper.HttpWebRequest.EndGetResponse(asyncResult);
            httpWebResponse = webResponse as IHttpWebResponse;

            // Any status other than 200, including a 304, keeps whatever file already exists, and
            // the default image is used only if no file exists.
            if (httpWebResponse != null && (httpWebResponse.StatusCode == HttpStatusCode.OK))
            {
                // If we have a sequential response, delete artwork if exists from disk.
                // This will stop corrupted state in media library
                this.Serialiser.TryDestroy(downloadRequestWrapper.Download.FileNameArtwork);
                using (Stream stream = Nokia.Media.AudioAgent.Core.Extensions.StreamExtensions.SafeStream(httpWebResponse.GetResponseStream(), 4096))
                {
                    // The stream must support Length; a zero length only logs and leaves the
                    // fallback to supply the image.
                    if (stream != null && stream.Length > 0)
                    {
                        this.Serialiser.CopyTo(stream, downloadRequestWrapper.Download.FileNameArtwork);
                    }
                    else
                    {
                        this.ClientLogger.LogInfoAsync("Artwork for download not found", ClientLogCategory.Download);
                    }
                }
            }
            if (webResponse != null)
            {
                webResponse.Dispose();
            }

            // If Artwork doesn't exist, and download didn't provide then copy default artwork to file that we
            // expect
            if (!this.Serialiser.Exists(download.FileNameArtwork))
            {
                // The path is resolved as a resource relative to the application package.
                using (Stream stream = Application.GetResourceStream(new Uri(DefaultArtworkResource, UriKind.RelativeOrAbsolute)).Stream)
                {
                    if (stream != null)
                    {
                        this.Serialiser.CopyTo(stream, download.FileNameArtwork);
                    }
                    else
                    {
                        this.ClientLogger.LogInfoAsync("Default Artwork not found", ClientLogCategory.Download);
                    }
                }
            }
            download.SetDownloadState(DownloadState.ArtworkComplete);
            this.DownloadProcessed(download);
        }
        
        /// <summary>
        /// Internal type to simplify passing potential failure data
        /// </summary>
        private class DownloadRequestWrapper
        {
            public DownloadRequestWrapper(IChangeDownload download, IHttpWebRequest httpWebRequest)
            {
                this.Download = download;
                this.HttpWebRequest = httpWebRequest;
            }

            public IChangeDownload Download { get; private set; }

            public IHttpWebRequest HttpWebRequest { get; private set; }
        }
    }
}

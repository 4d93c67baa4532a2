namespace Nokia.Utilities.ImageCache
{
    using System;
    using System.Net;
    using Nokia.Utilities.Cryptography;
    using Nokia.Utilities.Logging;
    using Nokia.Utilities.Network;
    using Nokia.Utilities.Serialisation;

    /// <summary>
    /// Keeps downloaded images in isolated storage, one file per source URL (named by the URL's MD5 hash), so a
    /// second request for the same image is answered from storage without going to the network. Images not used
    /// for a week are removed by PurgeUnusedImageCache.
    /// </summary>
    public sealed class ImageCachePipeline : IImageCachePipeline
    {
        public const string CacheFolder = "ImageCache";

        private const string CacheFileExtension = ".img";

        private static readonly TimeSpan UnusedImageAge = TimeSpan.FromDays(7);

        private readonly IHttpWebRequestFactory requestFactory;
        private readonly ISerialiser serialiser;
        private readonly IDeviceNetworkInformation networkInformation;

        public ImageCachePipeline(IHttpWebRequestFactory requestFactory, ISerialiser serialiser, IDeviceNetworkInformation networkInformation)
        {
            if (requestFactory == null)
            {
                throw new ArgumentNullException("requestFactory");
            }

            if (serialiser == null)
            {
                throw new ArgumentNullException("serialiser");
            }

            if (networkInformation == null)
            {
                throw new ArgumentNullException("networkInformation");
            }

            this.requestFactory = requestFactory;
            this.serialiser = serialiser;
            this.networkInformation = networkInformation;
        }

        /// <summary>
        /// The storage path an image from this source is kept under.
        /// </summary>
        public static string GetCachePath(string source)
        {
            return CacheFolder + "/" + Md5.GetMd5String(source) + CacheFileExtension;
        }

        public IImageCacheResponse BeginRequest(ImageCacheRequest request, ImageCacheResponseDelegate onComplete)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            var response = new ImageCacheResponse(request.Source);
            if (string.IsNullOrEmpty(request.Source))
            {
                return Complete(response, null, false, onComplete);
            }

            var path = GetCachePath(request.Source);
            if (this.serialiser.Exists(path))
            {
                return Complete(response, path, true, onComplete);
            }

            Uri uri;
            if (request.FromCacheOnly
                || !Uri.TryCreate(request.Source, UriKind.Absolute, out uri)
                || !this.networkInformation.IsNetworkAvailable
                || (request.OnWifiOnly && this.networkInformation.NetworkConnectionType != NetworkConnectionType.Wifi))
            {
                return Complete(response, null, false, onComplete);
            }

            this.serialiser.EnsureFolderExists(CacheFolder);
            var webRequest = this.requestFactory.Create();
            if (request.Timeout > TimeSpan.Zero)
            {
                webRequest.TimeOutDuration = request.Timeout;
            }

            webRequest.BeginGetResponse(
                uri,
                result =>
                {
                    var stored = false;
                    try
                    {
                        using (var webResponse = webRequest.EndGetResponse(result))
                        {
                            var httpResponse = webResponse as IHttpWebResponse;
                            stored = httpResponse != null
                                     && httpResponse.StatusCode == HttpStatusCode.OK
                                     && this.serialiser.CopyWebResponseToFile(httpResponse, path);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Warning(this, "Image download failed for '{0}': {1}", request.Source, e.Message);
                    }

                    Complete(response, stored ? path : null, false, onComplete);
                },
                null);

            return response;
        }

        public void PurgeUnusedImageCache()
        {
            try
            {
                this.serialiser.EnsureFolderExists(CacheFolder);
                this.serialiser.PurgeStaleFiles(CacheFolder, "*" + CacheFileExtension, UnusedImageAge);
            }
            catch (Exception e)
            {
                Logger.Warning(this, "Purging the image cache failed: {0}", e.Message);
            }
        }

        private static IImageCacheResponse Complete(ImageCacheResponse response, string path, bool fromCache, ImageCacheResponseDelegate onComplete)
        {
            response.IsolatedStoragePath = path;
            response.IsFromCache = fromCache;
            response.Status = path != null;
            if (onComplete != null)
            {
                onComplete(response);
            }

            return response;
        }
    }
}

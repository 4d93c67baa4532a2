/*
 * Keeps one lazily built ImageCachePipeline, constructed with the web request factory, serialiser
 * and device network information singletons. Kernel_PreviewRadioImageProvider pulls this instance
 * in by property.
 */
using Nokia.Utilities.ImageCache;

#pragma warning disable 419
namespace Nokia.Media.MusicClient.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_ImageCachePipeline
    {
        #region Fields (1)

        private static IImageCachePipeline _ImageCachePipeline;

        #endregion //Fields

        #region Methods (3) 

        // Public Methods (3) 

        public static IImageCachePipeline Get(int depth = 0)
        {
            if (_ImageCachePipeline != null)
            {
                return _ImageCachePipeline;
            }
            lock (typeof (IImageCachePipeline))
            {
                if (_ImageCachePipeline != null)
                {
                    return _ImageCachePipeline;
                }
                // The field is set only once this constructor returns. Until then, concurrent
                // callers wait on the lock and then find the pipeline through the inner check.
                _ImageCachePipeline = new ImageCachePipeline(Kernel_HttpWebRequestFactory.Get(depth + 1), Kernel_Serialiser.Get(depth + 1), Kernel_DeviceNetworkInformation.Get(depth + 1));
                return _ImageCachePipeline;
            }
        }

        public static void Clear()
        {
            _ImageCachePipeline = null;
        }
        public static void Rebind(IImageCachePipeline value)
        {
            _ImageCachePipeline = value;
        }

        #endregion //Methods
    }
}
#pragma warning restore 419

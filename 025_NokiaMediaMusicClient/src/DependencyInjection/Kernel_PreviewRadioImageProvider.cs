/*
 * Lazily creates one PreviewRadioImageProvider with no constructor arguments and stores it under
 * the lock. It then sets the provider's ImageCachePipeline property from the image cache pipeline
 * singleton.
 */
using Nokia.Media.MusicClient.Models.Radio.Preview;

#pragma warning disable 419
namespace Nokia.Media.MusicClient.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_PreviewRadioImageProvider
    {
        private static IPreviewRadioImageProvider _PreviewRadioImageProvider;

        public static IPreviewRadioImageProvider Get(int depth = 0)
        {
            if (_PreviewRadioImageProvider != null)
            {
                return _PreviewRadioImageProvider;
            }
            PreviewRadioImageProvider previewRadioImageProvider;
            lock (typeof (IPreviewRadioImageProvider))
            {
                if (_PreviewRadioImageProvider != null)
                {
                    return _PreviewRadioImageProvider;
                }
                previewRadioImageProvider = new PreviewRadioImageProvider();
                _PreviewRadioImageProvider = previewRadioImageProvider;
            }
            // Runs only for the caller that built the instance. A caller returning from the early
            // check may receive the provider before its ImageCachePipeline is assigned.
            previewRadioImageProvider.ImageCachePipeline = Kernel_ImageCachePipeline.Get(depth + 1);
            return _PreviewRadioImageProvider;
        }

        /// <summary>
        /// Clear resets this field only; the image cache pipeline singleton is left as it is.
        /// </summary>
        public static void Clear()
        {
            _PreviewRadioImageProvider = null;
        }
        public static void Rebind(IPreviewRadioImageProvider value)
        {
            _PreviewRadioImageProvider = value;
        }
    }
}
#pragma warning restore 419

/*
 * Lazily builds the one shared download pipeline, a DownloadPipelinev2 that takes fourteen
 * collaborators through its constructor. These are the BTS, payment, artwork and OPE payment
 * processors, plus the serialiser, Processor, store settings, sign-in, master list context
 * factory, analytics, idle detection, logger, media cache and client factory singletons. Each is
 * resolved with depth + 1 while this class's lock is held.
 */
using Nokia.Media.MusicClient.Models.DownloadWorkflow;

#pragma warning disable 419
namespace Nokia.Media.MusicClient.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_DownloadPipeline
    {
        #region Fields (1) 

        private static IDownloadPipeline _DownloadPipeline;

        #endregion Fields 

        #region Methods (3) 

        // Public Methods (3) 

        public static IDownloadPipeline Get(int depth = 0)
        {
            if (_DownloadPipeline != null)
            {
                return _DownloadPipeline;
            }
            lock (typeof(IDownloadPipeline))
            {
                if (_DownloadPipeline != null)
                {
                    return _DownloadPipeline;
                }
                // The argument order must match the DownloadPipelinev2 constructor. The field
                // stays null until construction returns, so a dependency chain leading back to
                // this Get would construct again rather than reuse an instance.
                _DownloadPipeline = new Nokia.Media.MusicClient.Models.DownloadWorkflow.DownloadPipelinev2(Kernel_DownloadBtsProcessor.Get(depth + 1), Kernel_PaymentProcessor.Get(depth + 1), Kernel_ArtworkProcessor.Get(depth + 1), Kernel_OpePaymentProcessor.Get(depth + 1), Kernel_Serialiser.Get(depth + 1), Kernel_Processor.Get(depth + 1), Kernel_StoreSettings.Get(depth + 1), Kernel_SignInManager.Get(depth + 1), Kernel_DownloadPipelineMasterListContextFactory.Get(depth + 1), Kernel_MusicClientAnalytics.Get(depth + 1), Kernel_UserIdleDetection.Get(depth + 1), Kernel_MusicClientLogger.Get(depth + 1), Kernel_MediaCache.Get(depth + 1), Kernel_MusicClientFactory.Get(depth + 1));
                return _DownloadPipeline;
            }
        }

        public static void Clear()
        {
            _DownloadPipeline = null;
        }
        public static void Rebind(IDownloadPipeline value)
        {
            _DownloadPipeline = value;
        }

        #endregion Methods 
    }
}
#pragma warning restore 419

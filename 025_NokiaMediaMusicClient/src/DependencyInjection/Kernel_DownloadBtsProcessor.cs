/*
 * Lazily creates the single download BTS processor, a DownloadBtsProcessorv2 exposed through
 * IDownloadBtsProcessor. It then sets the processor's background transfer factory, serialiser,
 * dispatcher and sign-in manager from their own kernel singletons. Clear and Rebind change only
 * the stored field and take no lock.
 */
using Nokia.Media.MusicClient.Models.DownloadWorkflow.DownloadProcessing.ProcessorBts;

#pragma warning disable 419
namespace Nokia.Media.MusicClient.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_DownloadBtsProcessor
    {
        private static IDownloadBtsProcessor _DownloadBtsProcessor;

        /// <summary>
        /// depth is only incremented and passed to each dependency's Get; nothing here reads it
        /// otherwise.
        /// </summary>
        public static IDownloadBtsProcessor Get(int depth = 0)
        {
            if (_DownloadBtsProcessor != null)
            {
                return _DownloadBtsProcessor;
            }
            DownloadBtsProcessorv2 downloadBtsProcessor;
            lock (typeof (IDownloadBtsProcessor))
            {
                if (_DownloadBtsProcessor != null)
                {
                    return _DownloadBtsProcessor;
                }
                downloadBtsProcessor = new DownloadBtsProcessorv2();
                _DownloadBtsProcessor = downloadBtsProcessor;
            }
            // Only the caller that constructed the processor reaches these assignments. Callers
            // that return early may see the processor before the assignments complete.
            downloadBtsProcessor.BackgroundTransferFactory = Kernel_BackgroundTransferFactory.Get(depth + 1);
            downloadBtsProcessor.Serialiser = Kernel_Serialiser.Get(depth + 1);
            downloadBtsProcessor.Dispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);
            downloadBtsProcessor.SignInManager = Kernel_SignInManager.Get(depth + 1);
            return _DownloadBtsProcessor;
        }

        public static void Clear()
        {
            _DownloadBtsProcessor = null;
        }
        public static void Rebind(IDownloadBtsProcessor value)
        {
            _DownloadBtsProcessor = value;
        }
    }
}
#pragma warning restore 419

/*
 * Lazily creates the single processor as a ZuneProcessor, stores it, then sets its media library,
 * serialiser, dispatcher and sign-in manager from their Get methods. Rebind can supply any
 * IProcessor, which Get returns without setting these properties.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.Models.DownloadWorkflow;
    using Nokia.Media.MusicClient.Models.DownloadWorkflow.ZuneProcessing;

    [CoverageExcludeAttribute]
    public static class Kernel_Processor
    {
        private static IProcessor _Processor;
        public static IProcessor Get(int depth = 0)
        {
            if (_Processor != null)
            {
                return _Processor;
            }
            ZuneProcessor zuneProcessor;
            lock (typeof(IProcessor))
            {
                if (_Processor != null)
                {
                    return _Processor;
                }
                zuneProcessor = new ZuneProcessor();
                // Stored before the four setters run, so a caller getting it from the field in
                // that window can see those properties still unset.
                _Processor = zuneProcessor;
            }
            zuneProcessor.MediaLibrary = Kernel_MediaLibrary.Get(depth + 1);
            zuneProcessor.Serialiser = Kernel_Serialiser.Get(depth + 1);
            zuneProcessor.Dispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);
            zuneProcessor.SignInManager = Kernel_SignInManager.Get(depth + 1);
            return _Processor;
        }

        public static void Clear()
        {
            _Processor = null;
        }

        public static void Rebind(IProcessor value)
        {
            _Processor = value;
        }
    }
}

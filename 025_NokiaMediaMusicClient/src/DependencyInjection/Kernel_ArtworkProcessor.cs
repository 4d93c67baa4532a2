/*
 * Lazily builds one ArtworkProcessor and wires it by property injection with the logger, web
 * request factory, serialiser, dispatcher and sign-in manager singletons. The object is created
 * and published under the lock, and its properties are set afterwards, outside it.
 */
using Nokia.Media.MusicClient.Models.DownloadWorkflow.ArtworkProcessing;

#pragma warning disable 419
namespace Nokia.Media.MusicClient.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_ArtworkProcessor
    {
        #region Fields (1) 

        private static IArtworkProcessor _ArtworkProcessor;

        #endregion Fields 

        #region Methods (3) 

        // Public Methods (3) 

        public static IArtworkProcessor Get(int depth = 0)
        {
            if (_ArtworkProcessor != null)
            {
                return _ArtworkProcessor;
            }
            ArtworkProcessor artworkProcessor;
            lock (typeof (IArtworkProcessor))
            {
                if (_ArtworkProcessor != null)
                {
                    return _ArtworkProcessor;
                }
                artworkProcessor = new ArtworkProcessor();
                // Publishing before the properties are set means that any dependency whose Get
                // leads back here gets this same instance instead of recursing. Until the
                // assignments below finish, those properties are not yet assigned.
                _ArtworkProcessor = artworkProcessor;
            }
            artworkProcessor.ClientLogger = Kernel_MusicClientLogger.Get(depth + 1);
            artworkProcessor.HttpWebRequestFactory = Kernel_HttpWebRequestFactory.Get(depth + 1);
            artworkProcessor.Serialiser = Kernel_Serialiser.Get(depth + 1);
            artworkProcessor.Dispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);
            artworkProcessor.SignInManager = Kernel_SignInManager.Get(depth + 1);
            // Only the caller that constructed the processor reaches this return after wiring;
            // later callers leave through the early checks.
            return _ArtworkProcessor;
        }

        public static void Clear()
        {
            _ArtworkProcessor = null;
        }
        public static void Rebind(IArtworkProcessor value)
        {
            _ArtworkProcessor = value;
        }

        #endregion Methods 
    }
}
#pragma warning restore 419

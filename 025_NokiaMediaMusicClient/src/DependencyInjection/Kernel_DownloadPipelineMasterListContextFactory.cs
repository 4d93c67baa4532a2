/*
 * Lazily creates one DownloadPipelineMasterListContextFactory, publishes it in the static field
 * under the lock, then gives it the shared logger through its ClientLogger property.
 * Kernel_DownloadPipeline reads this singleton when it builds the download pipeline, so the first
 * pipeline Get triggers this construction.
 */
using Nokia.Media.MusicClient.Models.DownloadWorkflow;

#pragma warning disable 419
namespace Nokia.Media.MusicClient.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_DownloadPipelineMasterListContextFactory
    {
        #region Fields (1) 

        private static IDownloadPipelineMasterListContextFactory _DownloadPipelineMasterListContextFactory;

        #endregion Fields 

        #region Methods (3) 

        // Public Methods (3) 

        public static IDownloadPipelineMasterListContextFactory Get(int depth = 0)
        {
            if (_DownloadPipelineMasterListContextFactory != null)
            {
                return _DownloadPipelineMasterListContextFactory;
            }
            DownloadPipelineMasterListContextFactory downloadPipelineMasterListContextFactory;
            // Locking on the interface's Type object serialises first-time construction. The inner
            // check then returns the instance that another thread has just stored.
            lock (typeof(IDownloadPipelineMasterListContextFactory))
            {
                if (_DownloadPipelineMasterListContextFactory != null)
                {
                    return _DownloadPipelineMasterListContextFactory;
                }
                downloadPipelineMasterListContextFactory = new DownloadPipelineMasterListContextFactory();
                _DownloadPipelineMasterListContextFactory = downloadPipelineMasterListContextFactory;
            }
            // Runs outside the lock and only on the constructing path. Because the instance is
            // already published, any Get reached from here that comes back to this class returns
            // the same object.
            downloadPipelineMasterListContextFactory.ClientLogger = Kernel_MusicClientLogger.Get(depth + 1);
            return _DownloadPipelineMasterListContextFactory;
        }

        public static void Clear()
        {
            _DownloadPipelineMasterListContextFactory = null;
        }
        public static void Rebind(IDownloadPipelineMasterListContextFactory value)
        {
            _DownloadPipelineMasterListContextFactory = value;
        }

        #endregion Methods 
    }
}
#pragma warning restore 419

/*
 * Builds a radio data context factory from the kernel's logger, live tile manager and serialiser.
 */
using Nokia.Media.AudioAgent.Core.Data;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    [CoverageExcludeAttribute]
    public sealed class RadioDataContextFactoryProvider
    {
        public RadioDataContextFactory Create()
        {
            var factory = new RadioDataContextFactory(Kernel_MusicClientLogger.Get(), Kernel_LiveTileManager.Get(), Kernel_Serialiser.Get());
            // Runs before the factory is returned, so every caller gets one on which this database
            // version step has already run.
            factory.EnsureCorrectDatabaseVersionExists();
            return factory;
        }
    }
}

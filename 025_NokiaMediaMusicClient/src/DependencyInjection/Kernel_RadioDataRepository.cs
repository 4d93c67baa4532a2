using Nokia.Media.AudioAgent.Core.Data;
using Nokia.Media.AudioAgent.Core.Data.Interfaces;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Designed to hold an instance of the kernel-level singleton for
    /// <see cref="IRadioDataRepository"/>
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_RadioDataRepository
    {
        /// <summary>
        /// Holds the member that will hold the instance of IRadioDataRepository
        /// </summary>
        private static IRadioDataRepository _RadioDataRepository;

        /// <summary>
        /// Nested getter for IRadioDataRepository.
        /// </summary>
        /// <param name="depth">Depth of nesting injections</param>
        /// <returns>Returns an instance of type IRadioDataRepository</returns>
        public static IRadioDataRepository Get(int depth = 0)
        {
            if (_RadioDataRepository != null) return _RadioDataRepository;
            RadioDataRepository t;
            lock (typeof(IRadioDataRepository))
            {
                // This check under the lock stops a concurrent first call from storing a second
                // repository.
                if (_RadioDataRepository != null) return _RadioDataRepository;
                // The data context factory is a constructor dependency and is resolved inside the
                // lock, before publishing.
                t = new RadioDataRepository(Kernel_RadioDataContextFactory.Get(depth + 1));
                
                _RadioDataRepository = t;
            }
            // The logger is set after publishing, so anything that runs before this line may use
            // the repository without a logger.
            t.ClientLogger = Kernel_MusicClientLogger.Get(depth + 1);

            return _RadioDataRepository;
        }

        public static void Clear()
        {
            // Clearing makes the next Get build a new repository with a context factory fetched
            // again.
            _RadioDataRepository = null;
        }
        
        /// <summary>
        /// Sets the underlying IRadioDataRepository member. This disables further automatic detection of the type.
        /// </summary>
        /// <param name="value">Value of he new type</param>
        public static void Rebind(IRadioDataRepository value)
        {
            _RadioDataRepository = value;
		}
	}
}

using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.Data.Interfaces;
using Nokia.Media.MusicClient.Models.Radio.Data;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Designed to provide a new instance of
    /// <see cref="IRadioDataRepositoryProvider"/> on each request.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_RadioDataRepositoryProvider
    {
        /// <summary>
        /// Holds the member that will hold the instance of IRadioDataRepositoryProvider
        /// </summary>
        private static IRadioDataRepositoryProvider _RadioDataRepositoryProvider;

        /// <summary>
        /// Nested getter for IRadioDataRepositoryProvider.
        /// </summary>
        /// <param name="depth">Depth of nesting injections</param>
        /// <returns>Returns an instance of type IRadioDataRepositoryProvider</returns>
        public static IRadioDataRepositoryProvider Get(int depth = 0)
        {
            // There is no cache check here, so every call creates a new provider and overwrites
            // the stored field.
            ForegroundRadioDataRepositoryProvider t = new ForegroundRadioDataRepositoryProvider();
            
            // Each call replaces the stored reference, so the field always holds the instance made
            // by the latest Get.
            _RadioDataRepositoryProvider = t;
           

            return _RadioDataRepositoryProvider;
        }

        public static void Clear()
        {
            // Clearing only resets the field. The next Get creates a new provider in any case.
            _RadioDataRepositoryProvider = null;
        }
        
        /// <summary>
        /// Sets the underlying IRadioDataRepositoryProvider member.
        /// </summary>
        /// <param name="value">Value of he new type</param>
        public static void Rebind(IRadioDataRepositoryProvider value)
        {
            _RadioDataRepositoryProvider = value;
		}
	}
}

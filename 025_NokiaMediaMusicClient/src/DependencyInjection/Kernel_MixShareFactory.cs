using Nokia.Music;
using Nokia.Music.Features;
using Nokia.Media.MusicClient.Models.Share;
using Nokia.Media.AudioAgent.Core.Data.Common;
using Nokia.Media.AudioAgent.Core.Data;
using Microsoft.Phone.Shell;
using System.Windows;
using Microsoft.Phone.Net.NetworkInformation;
using System.Windows.Threading;

namespace Nokia.Media.MusicClient.DependencyInjection
{
#region Protected Class Kernel_MixShareFactory

	/// <summary>
	/// Binding for IMixShareFactory. Get does not reuse the stored instance.
	/// </summary>
	[CoverageExclude]
    public static class Kernel_MixShareFactory
    {
		private static IMixShareFactory _MixShareFactory;
		
		#region Protected Accessor Methods
		
        /// <summary>
        /// Gets the dependency injection binding instance for MixShareFactory.
        /// </summary>
        /// <param name="depth">Used internally for monitoring circular dependencies.</param>
        /// <returns>The single instance of MixShareFactory (IMixShareFactory).</returns>
        public static IMixShareFactory Get(int depth = 0)
        {
			// Every call builds a new MixShareFactory and overwrites the stored field. Get never
			// reads that field before building, so a value set by Rebind is replaced on the next
			// Get.
			MixShareFactory value = new MixShareFactory();
			_MixShareFactory = value;
			// Dependencies are set after the field is assigned. depth is only passed on, one
			// higher per level, and is not checked here.
			value.FeatureInjection = Kernel_FeatureInjection.Get(depth + 1);
			value.MusicClientFactory = Kernel_MusicClientFactory.Get(depth + 1);
			value.DataRepository = Kernel_RadioDataRepository.Get(depth + 1);
			return _MixShareFactory;
		}
		
		/// <summary>
        /// Removes the single instance of IMixShareFactory from the dependency injection container.
        /// </summary>
        public static void Clear()
        {
            _MixShareFactory = null;
        }

        /// <summary>
        /// Explicitly sets the single instance of MixShareFactory (IMixShareFactory).
        /// </summary>
        /// <param name="value">The instance which will be returned from all future IMixShareFactory injections.</param>
        public static void Rebind(IMixShareFactory value)
        {
            _MixShareFactory = value;
        }
		#endregion
	}
#endregion
}

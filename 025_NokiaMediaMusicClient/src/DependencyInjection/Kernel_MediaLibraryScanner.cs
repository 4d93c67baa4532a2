using Microsoft.Devices;
using Nokia.Music;
using Nokia.Music.Types;
using Nokia.Music.Features;
using Microsoft.Xna.Framework.Media;
using Nokia.Media.MusicClient.Models.Library;

namespace Nokia.Media.MusicClient.DependencyInjection
{
#region Protected Class Kernel_MediaLibraryScanner

	/// <summary>
	/// Holds one shared IMediaLibraryScanner, built on first request and wired through properties.
	/// </summary>
	[CoverageExclude]
    public static class Kernel_MediaLibraryScanner
    {
		private static IMediaLibraryScanner _MediaLibraryScanner;
		
		#region Protected Accessor Methods

        /// <summary>
        /// Gets the dependency injection binding instance for MediaLibraryScanner.
        /// </summary>
        /// <param name="depth">Used internally for monitoring circular dependencies.</param>
        /// <returns>The single instance of MediaLibraryScanner (IMediaLibraryScanner).</returns>
        public static IMediaLibraryScanner Get(int depth = 0)
        {
            // Fast path without the lock once the instance exists.
            if (null != _MediaLibraryScanner)
            {
                return _MediaLibraryScanner;
            }
            MediaLibraryScanner instance;
            lock(typeof(IMediaLibraryScanner))
            {
                // Checked again under the lock, so only one thread creates the scanner.
                if (null != _MediaLibraryScanner)
                {
                    return _MediaLibraryScanner;
                }
                // The instance is stored before injection. A cycle back to this Get returns it,
                // partly wired, instead of looping.
                instance = new MediaLibraryScanner();
                _MediaLibraryScanner = instance;
            }

				// Properties are set outside the lock, so a concurrent caller may see them unset
				// for a moment. Each dependency gets depth + 1.
				instance.ApplicationSettings = Kernel_ApplicationSettings.Get(depth + 1);
				instance.Dispatcher = Kernel_Dispatcher.Get(depth + 1);
				instance.FeatureInjection = Kernel_FeatureInjection.Get(depth + 1);
				instance.MediaLibrary = Kernel_MediaLibrary.Get(depth + 1);
				instance.PrivacySettings = Kernel_PrivacySettings.Get(depth + 1);
				instance.SignInManager = Kernel_SignInManager.Get(depth + 1);
            return _MediaLibraryScanner;
        }
		
		/// <summary>
        /// Removes the single instance of IMediaLibraryScanner from the dependency injection container.
        /// </summary>
        public static void Clear()
        {
            // The next Get builds and wires a new scanner.
            _MediaLibraryScanner = null;
        }

        /// <summary>
        /// Explicitly sets the single instance of MediaLibraryScanner (IMediaLibraryScanner).
        /// </summary>
        /// <param name="value">The instance which will be returned from all future IMediaLibraryScanner injections.</param>
        public static void Rebind(IMediaLibraryScanner value)
        {
            _MediaLibraryScanner = value;
        }
        #endregion
    }
#endregion
}

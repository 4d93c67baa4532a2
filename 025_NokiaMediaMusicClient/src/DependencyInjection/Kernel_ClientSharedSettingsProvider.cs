/*
 * Lazily creates one shared ClientSharedSettingsProvider behind its interface, passing it the
 * serialiser from Kernel_Serialiser. Get returns the stored instance when there is one and
 * otherwise builds it under a lock with a second null check. Clear empties the field so the next
 * Get rebuilds, and Rebind installs any given object.
 */
#pragma warning disable 108
#pragma warning disable 162
#pragma warning disable CS0108
#pragma warning disable CS0109

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A helper class for managing instance of Nokia.Media.AudioAgent.Core.Models.IClientSharedSettingsProvider.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_ClientSharedSettingsProvider 
    {
        private static global::Nokia.Media.AudioAgent.Core.Models.IClientSharedSettingsProvider
            _ClientSharedSettingsProvider;

        /// <summary>
        /// Gets an instance of Nokia.Media.AudioAgent.Core.Models.IClientSharedSettingsProvider.
        /// </summary>
        public static global::Nokia.Media.AudioAgent.Core.Models.IClientSharedSettingsProvider Get(int depth = 0)
        {
            if (_ClientSharedSettingsProvider != null)
            {
                return _ClientSharedSettingsProvider;
            }

            // This is double-checked locking. The outer check skips the lock once the instance
            // exists, and the inner check below stops two racing first callers from each building
            // one.
            lock (typeof(global::Nokia.Media.AudioAgent.Core.Models.IClientSharedSettingsProvider))
            {
                if (_ClientSharedSettingsProvider != null)
                {
                    return _ClientSharedSettingsProvider;
                }

                // The serialiser is fetched while the lock is held and the field is still null.
                // The provider is stored only after its constructor returns.
                var result = new global::Nokia.Media.AudioAgent.Core.Models.ClientSharedSettingsProvider(Kernel_Serialiser.Get(depth + 1));
                _ClientSharedSettingsProvider = result;
                return _ClientSharedSettingsProvider;
            }
        }

        /// <summary>
        /// Clears the instance of Nokia.Media.AudioAgent.Core.Models.IClientSharedSettingsProvider.
        /// </summary>
        public static void Clear()
        {
            _ClientSharedSettingsProvider = null;
        }

        /// <summary>
        /// Rebinds the specified instance of Nokia.Media.AudioAgent.Core.Models.IClientSharedSettingsProvider.
        /// </summary>
        /// <param name="value">An instance of Nokia.Media.AudioAgent.Core.Models.IClientSharedSettingsProvider.</param>
        public static void Rebind(global::Nokia.Media.AudioAgent.Core.Models.IClientSharedSettingsProvider value)
        {
            // Passing null has the same effect as Clear.
            _ClientSharedSettingsProvider = value;
        }
    }
}

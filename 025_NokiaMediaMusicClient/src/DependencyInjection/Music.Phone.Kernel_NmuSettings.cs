using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.DependencyInjection;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A singleton instance of <see cref="Nokia.Media.MusicClient.Models.Account.NmuSettings"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated Dependency Injection Code")]
    [CoverageExcludeAttribute]
    public static class Kernel_NmuSettings
    {
        /// <summary>
        /// Holds the most recently built settings object.
        /// </summary>
        private static Nokia.Music.Features.Account.INmuSettings _NmuSettings = null;
        /// <summary>
        /// Guards creation of the settings object.
        /// </summary>
        private static readonly object _NmuSettingsLock = new object();
        /// <summary>
        /// Gets the instance <see cref="Nokia.Media.MusicClient.Models.Account.NmuSettings"/>.
        /// </summary>
        /// <param name="depth">The current call depth when constructing dependencies.</param>
        /// <returns>The instance <see cref="Nokia.Media.MusicClient.Models.Account.NmuSettings"/>.</returns>
        public static Nokia.Music.Features.Account.INmuSettings Get(int depth = 0)
        {
            // The settings object is built once and reused; a value set with Rebind is kept.
            lock (_NmuSettingsLock)
            {
                if (_NmuSettings == null)
                {
                    NmuSettings nmuSettings = new NmuSettings();
                    _NmuSettings = nmuSettings;
                    // Dependencies are assigned after the field is set, under the lock.
                    nmuSettings.ApplicationSettings = Kernel_ApplicationSettings.Get(depth + 1);
                    nmuSettings.Serialiser = Kernel_Serialiser.Get(depth + 1);
                    nmuSettings.ClientLogger = Kernel_MusicClientLogger.Get(depth + 1);
                }
                return _NmuSettings;
            }
        }
        /// <summary>
        /// Clears the singleton instance so that it will be recreated the next time it is requested.
        /// </summary>
        public static void Clear()
        {
            _NmuSettings = null;
        }
        /// <summary>
        /// Binds the singleton instance to a specified object.
        /// </summary>
        /// <param name="value">The object to bind to.</param>
        public static void Rebind(Nokia.Music.Features.Account.INmuSettings value)
        {
            _NmuSettings = value;
        }
    }
}

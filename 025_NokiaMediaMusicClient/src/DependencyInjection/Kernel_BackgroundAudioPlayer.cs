using Nokia.Media.AudioAgent.Core.Player;
using Nokia.Media.MusicClient.Models;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A singleton instance of <see cref="Nokia.Media.MusicClient.Models.NokiaBackgroundAudioPlayerForeground"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated Dependency Injection Code")]
    [CoverageExcludeAttribute]
    public static class Kernel_BackgroundAudioPlayer
    {
        /// <summary>
        /// Shared player. It is null until the first Get call and after Clear.
        /// </summary>
        private static IBackgroundAudioPlayer _BackgroundAudioPlayer = null;
        /// <summary>
        /// Gets the instance <see cref="Nokia.Media.MusicClient.Models.NokiaBackgroundAudioPlayerForeground"/>.
        /// </summary>
        /// <param name="depth">The current call depth when constructing dependencies.</param>
        /// <returns>The instance <see cref="Nokia.Media.MusicClient.Models.NokiaBackgroundAudioPlayerForeground"/>.</returns>
        public static Nokia.Media.AudioAgent.Core.Player.IBackgroundAudioPlayer Get(int depth = 0)
        {
            // Early out to avoid unnecessary locking
            if (null != _BackgroundAudioPlayer)
            {
                return _BackgroundAudioPlayer;
            }
            lock (typeof(Nokia.Media.AudioAgent.Core.Player.IBackgroundAudioPlayer))
            {
                if (null != _BackgroundAudioPlayer)
                {
                    return _BackgroundAudioPlayer;
                }
                // The logger is a constructor argument, so it is resolved while this type's lock
                // is held. The field is only set once construction finishes, so a cycle back to
                // this kernel would build again instead of reusing it.
                _BackgroundAudioPlayer = new Nokia.Media.MusicClient.Models.NokiaBackgroundAudioPlayerForeground(
                        Nokia.Media.MusicClient.DependencyInjection.Kernel_MusicClientLogger.Get(depth + 1));
            }
            // The field may already hold a different object if Rebind ran in between.
            return _BackgroundAudioPlayer;
        }
        /// <summary>
        /// Clears the singleton instance so that it will be recreated the next time it is requested.
        /// </summary>
        public static void Clear()
        {
            // Callers holding the old player keep using it.
            _BackgroundAudioPlayer = null;
        }
        /// <summary>
        /// Binds the singleton instance to a specified object.
        /// </summary>
        /// <param name="value">The object to bind to.</param>
        public static void Rebind(Nokia.Media.AudioAgent.Core.Player.IBackgroundAudioPlayer value)
        {
            _BackgroundAudioPlayer = value;
        }
    }
}

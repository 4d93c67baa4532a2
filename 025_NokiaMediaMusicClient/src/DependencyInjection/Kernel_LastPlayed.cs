using Nokia.Media.MusicClient.Models.Media;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A singleton instance of <see cref="Nokia.Media.MusicClient.Models.Media.LastPlayed"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated Dependency Injection Code")]
    [CoverageExcludeAttribute]
    public static class Kernel_LastPlayed
    {
        /// <summary>
        /// Shared instance. It is null until the first Get call and after Clear.
        /// </summary>
        private static ILastPlayed _LastPlayed = null;
        /// <summary>
        /// Gets the instance <see cref="Nokia.Media.MusicClient.Models.Media.LastPlayed"/>.
        /// </summary>
        /// <param name="depth">The current call depth when constructing dependencies.</param>
        /// <returns>The instance <see cref="Nokia.Media.MusicClient.Models.Media.LastPlayed"/>.</returns>
        public static Nokia.Media.MusicClient.Models.Media.ILastPlayed Get(int depth = 0)
        {
            // Early out to avoid unnecessary locking
            if (null != _LastPlayed)
            {
                return _LastPlayed;
            }
            Nokia.Media.MusicClient.Models.Media.LastPlayed lastPlayed;
            // The lock is on the interface Type, and the field is checked again inside so only one
            // instance is created.
            lock (typeof(Nokia.Media.MusicClient.Models.Media.ILastPlayed))
            {
                if (null != _LastPlayed)
                {
                    return _LastPlayed;
                }
                lastPlayed = new Nokia.Media.MusicClient.Models.Media.LastPlayed();
                // The instance is stored before its properties are set, so a cycle back to this
                // kernel returns the same object.
                _LastPlayed = lastPlayed;
            }
            // Property dependencies are resolved after the lock is released, one at a time in this
            // order.
            lastPlayed.ClientLogger =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_MusicClientLogger.Get(depth + 1);
            lastPlayed.MediaLibrary =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_MediaLibrary.Get(depth + 1);
            lastPlayed.Serialiser =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_Serialiser.Get(depth + 1);
            return _LastPlayed;
        }
        /// <summary>
        /// Clears the singleton instance so that it will be recreated the next time it is requested.
        /// </summary>
        public static void Clear()
        {
            // Objects that already hold the old instance are not affected.
            _LastPlayed = null;
        }
        /// <summary>
        /// Binds the singleton instance to a specified object.
        /// </summary>
        /// <param name="value">The object to bind to.</param>
        public static void Rebind(Nokia.Media.MusicClient.Models.Media.ILastPlayed value)
        {
            _LastPlayed = value;
        }
    }
}

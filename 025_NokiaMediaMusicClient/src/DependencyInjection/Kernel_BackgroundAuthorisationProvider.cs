using Nokia.Media.AudioAgent.Core;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    ///  Singleton instance of <see cref="Nokia.Media.AudioAgent.Core.IBackgroundAuthorisationProvider"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated Dependency Injection Code")]
    [CoverageExcludeAttribute]
    public static class Kernel_BackgroundAuthorisationProvider
    {
        /// <summary>
        /// Caches the sign-in manager viewed through this interface. It is independent of the
        /// concrete cache.
        /// </summary>
        private static IBackgroundAuthorisationProvider _BackgroundAuthorisationProvider = null;
        /// <summary>
        /// Gets the singleton instance of <see cref="Nokia.Media.AudioAgent.Core.IBackgroundAuthorisationProvider"/>.
        /// </summary>
        /// <param name="depth">The current call depth when constructing dependencies.</param>
        /// <returns>The singleton instance of <see cref="Nokia.Media.AudioAgent.Core.IBackgroundAuthorisationProvider"/>.</returns>
        public static Nokia.Media.AudioAgent.Core.IBackgroundAuthorisationProvider Get(int depth = 0)
        {
            // There is no lock here. Concurrent first calls all end at the concrete kernel, which
            // is locked.
            if (null != _BackgroundAuthorisationProvider)
            {
                return _BackgroundAuthorisationProvider;
            }
            // The concrete manager serves as the provider, so this is the same object the other
            // sign-in kernels return.
            _BackgroundAuthorisationProvider = Concrete_SignInManager.Get(depth + 1);
            return _BackgroundAuthorisationProvider;
        }
        /// <summary>
        /// Clears the singleton instance so that it will be recreated the next time it is requested.
        /// </summary>
        public static void Clear()
        {
            // The concrete manager is left cached, so the next Get returns it again.
            _BackgroundAuthorisationProvider = null;
        }
        /// <summary>
        /// Binds the singleton instance to a specified object.
        /// </summary>
        /// <param name="value">The object to bind to.</param>
        public static void Rebind(Nokia.Media.AudioAgent.Core.IBackgroundAuthorisationProvider value)
        {
            _BackgroundAuthorisationProvider = value;
        }
    }
}

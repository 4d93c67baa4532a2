using Nokia.Music.Internal.Authorization;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    ///  Singleton instance of <see cref="Nokia.Music.Internal.Authorization.IAuthHeaderDataProvider"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated Dependency Injection Code")]
    [CoverageExcludeAttribute]
    public static class Kernel_AuthHeaderDataProvider
    {
        /// <summary>
        /// Caches the sign-in manager as the auth-header source.
        /// </summary>
        private static IAuthHeaderDataProvider _AuthHeaderDataProvider = null;
        /// <summary>
        /// Gets the singleton instance of <see cref="Nokia.Music.Internal.Authorization.IAuthHeaderDataProvider"/>.
        /// </summary>
        /// <param name="depth">The current call depth when constructing dependencies.</param>
        /// <returns>The singleton instance of <see cref="Nokia.Music.Internal.Authorization.IAuthHeaderDataProvider"/>.</returns>
        public static Nokia.Music.Internal.Authorization.IAuthHeaderDataProvider Get(int depth = 0)
        {
            if (null != _AuthHeaderDataProvider)
            {
                return _AuthHeaderDataProvider;
            }
            // The same object as the other sign-in kernels unless one of them was rebound first.
            _AuthHeaderDataProvider = Concrete_SignInManager.Get(depth + 1);
            return _AuthHeaderDataProvider;
        }
        /// <summary>
        /// Clears the singleton instance so that it will be recreated the next time it is requested.
        /// </summary>
        public static void Clear()
        {
            // The concrete kernel's cache is untouched.
            _AuthHeaderDataProvider = null;
        }
        /// <summary>
        /// Binds the singleton instance to a specified object.
        /// </summary>
        /// <param name="value">The object to bind to.</param>
        public static void Rebind(Nokia.Music.Internal.Authorization.IAuthHeaderDataProvider value)
        {
            _AuthHeaderDataProvider = value;
        }
    }
}

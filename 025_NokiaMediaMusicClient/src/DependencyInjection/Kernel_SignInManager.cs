using Nokia.Media.MusicClient.Models.Account;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Singleton instance of <see cref="Nokia.Media.MusicClient.Models.Account.ISignInManager"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated Dependency Injection Code")]
    [CoverageExcludeAttribute]
    public static class Kernel_SignInManager
    {
        /// <summary>
        /// A separate cache over the same concrete manager.
        /// </summary>
        private static ISignInManager _SignInManager = null;
        /// <summary>
        /// Gets the singleton instance of <see cref="Nokia.Media.MusicClient.Models.Account.ISignInManager"/>.
        /// </summary>
        /// <param name="depth">The current call depth when constructing dependencies.</param>
        /// <returns>The singleton instance of <see cref="Nokia.Media.MusicClient.Models.Account.ISignInManager"/>.</returns>
        public static Nokia.Media.MusicClient.Models.Account.ISignInManager Get(int depth = 0)
        {
            // There is no lock. Thread safety of creation comes from the concrete kernel.
            if (null != _SignInManager)
            {
                return _SignInManager;
            }
            // Rebinding the concrete kernel beforehand changes what this returns on its first
            // call.
            _SignInManager = Concrete_SignInManager.Get(depth + 1);
            return _SignInManager;
        }
        /// <summary>
        /// Clears the singleton instance so that it will be recreated the next time it is requested.
        /// </summary>
        public static void Clear()
        {
            // Resets only this view. The next Get reads whatever the concrete kernel holds at that
            // time.
            _SignInManager = null;
        }
        /// <summary>
        /// Binds the singleton instance to a specified object.
        /// </summary>
        /// <param name="value">The object to bind to.</param>
        public static void Rebind(Nokia.Media.MusicClient.Models.Account.ISignInManager value)
        {
            _SignInManager = value;
        }
    }
}

using Nokia.Media.MusicClient.Models.Account;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A singleton instance of <see cref="Nokia.Media.MusicClient.Models.Account.TermsOfService"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated Dependency Injection Code")]
    [CoverageExcludeAttribute]
    public static class Kernel_TermsOfService
    {
        /// <summary>
        /// Shared terms-of-service model. It is null until first requested and after Clear.
        /// </summary>
        private static ITermsOfService _TermsOfService = null;
        /// <summary>
        /// Gets the instance <see cref="Nokia.Media.MusicClient.Models.Account.TermsOfService"/>.
        /// </summary>
        /// <param name="depth">The current call depth when constructing dependencies.</param>
        /// <returns>The instance <see cref="Nokia.Media.MusicClient.Models.Account.TermsOfService"/>.</returns>
        public static Nokia.Media.MusicClient.Models.Account.ITermsOfService Get(int depth = 0)
        {
            // Early out to avoid unnecessary locking
            if (null != _TermsOfService)
            {
                return _TermsOfService;
            }
            // Checked again under the lock, because another thread may have created the instance
            // in the meantime.
            lock (typeof(Nokia.Media.MusicClient.Models.Account.ITermsOfService))
            {
                if (null != _TermsOfService)
                {
                    return _TermsOfService;
                }
                // The phone tasks are resolved as a constructor argument while the lock is held.
                // No properties are wired afterwards.
                _TermsOfService = new Nokia.Media.MusicClient.Models.Account.TermsOfService(
                        Nokia.Media.MusicClient.DependencyInjection.Kernel_PhoneTasks.Get(depth + 1));
            }
            return _TermsOfService;
        }
        /// <summary>
        /// Clears the singleton instance so that it will be recreated the next time it is requested.
        /// </summary>
        public static void Clear()
        {
            // Holders of the old instance keep it.
            _TermsOfService = null;
        }
        /// <summary>
        /// Binds the singleton instance to a specified object.
        /// </summary>
        /// <param name="value">The object to bind to.</param>
        public static void Rebind(Nokia.Media.MusicClient.Models.Account.ITermsOfService value)
        {
            _TermsOfService = value;
        }
    }
}

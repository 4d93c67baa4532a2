using Nokia.Media.MusicClient.Models.Account;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A singleton instance of <see cref="Nokia.Media.MusicClient.Models.Account.NokiaAccountProxy"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated Dependency Injection Code")]
    [CoverageExcludeAttribute]
    public static class Kernel_NokiaAccountProxy
    {
        /// <summary>
        /// Shared account proxy. It is null until first requested and after Clear.
        /// </summary>
        private static INokiaAccountProxy _NokiaAccountProxy = null;
        /// <summary>
        /// Gets the instance <see cref="Nokia.Media.MusicClient.Models.Account.NokiaAccountProxy"/>.
        /// </summary>
        /// <param name="depth">The current call depth when constructing dependencies.</param>
        /// <returns>The instance <see cref="Nokia.Media.MusicClient.Models.Account.NokiaAccountProxy"/>.</returns>
        public static Nokia.Media.MusicClient.Models.Account.INokiaAccountProxy Get(int depth = 0)
        {
            // Early out to avoid unnecessary locking
            if (null != _NokiaAccountProxy)
            {
                return _NokiaAccountProxy;
            }
            Nokia.Media.MusicClient.Models.Environment.NokiaAccountProxy nokiaAccountProxy;
            lock (typeof(Nokia.Media.MusicClient.Models.Account.INokiaAccountProxy))
            {
                if (null != _NokiaAccountProxy)
                {
                    return _NokiaAccountProxy;
                }
                // Settings and the interface are constructor arguments, so they are resolved while
                // this type's lock is held, before the proxy exists.
                nokiaAccountProxy = new Nokia.Media.MusicClient.Models.Environment.NokiaAccountProxy(
                        Nokia.Media.MusicClient.DependencyInjection.Kernel_NokiaAccountSettings.Get(depth + 1),
                        Nokia.Media.MusicClient.DependencyInjection.Kernel_NoaInterface.Get(depth + 1));
                // From here on, a cycle back to this kernel returns this proxy even though its
                // properties are still unset.
                _NokiaAccountProxy = nokiaAccountProxy;
            }
            // These are property dependencies, filled in after the lock is released.
            nokiaAccountProxy.ClientLogger =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_MusicClientLogger.Get(depth + 1);
            nokiaAccountProxy.HttpWebRequestFactory =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_HttpWebRequestFactory.Get(depth + 1);
            nokiaAccountProxy.Serialiser =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_Serialiser.Get(depth + 1);
            return _NokiaAccountProxy;
        }
        /// <summary>
        /// Clears the singleton instance so that it will be recreated the next time it is requested.
        /// </summary>
        public static void Clear()
        {
            // The sign-in manager and activation keep the proxy they were given.
            _NokiaAccountProxy = null;
        }
        /// <summary>
        /// Binds the singleton instance to a specified object.
        /// </summary>
        /// <param name="value">The object to bind to.</param>
        public static void Rebind(Nokia.Media.MusicClient.Models.Account.INokiaAccountProxy value)
        {
            _NokiaAccountProxy = value;
        }
    }
}

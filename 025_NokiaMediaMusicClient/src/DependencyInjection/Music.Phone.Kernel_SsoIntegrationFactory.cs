using Nokia.Media.MusicClient.Models.Payment;
using Nokia.OPE.OpeLib.Sso;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A singleton instance of <see cref="Nokia.Media.MusicClient.Models.Payment.NoaSsoIntegrationFactory"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated Dependency Injection Code")]
    [CoverageExcludeAttribute]
    public static class Kernel_SsoIntegrationFactory
    {
        /// <summary>
        /// Shared SSO factory. It is null until first requested and after Clear.
        /// </summary>
        private static ISsoIntegrationFactory _SsoIntegrationFactory = null;
        /// <summary>
        /// Gets the instance <see cref="Nokia.Media.MusicClient.Models.Payment.NoaSsoIntegrationFactory"/>.
        /// </summary>
        /// <param name="depth">The current call depth when constructing dependencies.</param>
        /// <returns>The instance <see cref="Nokia.Media.MusicClient.Models.Payment.NoaSsoIntegrationFactory"/>.</returns>
        public static Nokia.OPE.OpeLib.Sso.ISsoIntegrationFactory Get(int depth = 0)
        {
            // Early out to avoid unnecessary locking
            if (null != _SsoIntegrationFactory)
            {
                return _SsoIntegrationFactory;
            }
            NoaSsoIntegrationFactory ssoIntegrationFactory;
            // Checked again under the lock, because another thread may have created the instance
            // in the meantime.
            lock (typeof(Nokia.OPE.OpeLib.Sso.ISsoIntegrationFactory))
            {
                if (null != _SsoIntegrationFactory)
                {
                    return _SsoIntegrationFactory;
                }
                ssoIntegrationFactory = new NoaSsoIntegrationFactory();
                // Published before wiring. Kernel_Ope receives this object possibly before these
                // properties are set.
                _SsoIntegrationFactory = ssoIntegrationFactory;
            }
            // The account settings and the interface come from the same kernels the account proxy
            // uses.
            ssoIntegrationFactory.NoaInterface =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_NoaInterface.Get(depth + 1);
            ssoIntegrationFactory.NokiaAccountSettings =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_NokiaAccountSettings.Get(depth + 1);
            return _SsoIntegrationFactory;
        }
        /// <summary>
        /// Clears the singleton instance so that it will be recreated the next time it is requested.
        /// </summary>
        public static void Clear()
        {
            // An Ope built earlier keeps the old factory.
            _SsoIntegrationFactory = null;
        }
        /// <summary>
        /// Binds the singleton instance to a specified object.
        /// </summary>
        /// <param name="value">The object to bind to.</param>
        public static void Rebind(Nokia.OPE.OpeLib.Sso.ISsoIntegrationFactory value)
        {
            _SsoIntegrationFactory = value;
        }
    }
}

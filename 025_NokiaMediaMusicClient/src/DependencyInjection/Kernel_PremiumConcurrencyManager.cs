/*
 * Lazily builds one PremiumConcurrencyManager from six constructor dependencies: culture, radio
 * data repository, music client factory, user entitlements, message box and dispatcher. The
 * sign-in manager is added by property after the manager is stored. Constructor dependencies are
 * resolved under the lock, and the property dependency after publication.
 */
using Nokia.Media.MusicClient.Models.Premium;

#pragma warning disable 419
namespace Nokia.Media.MusicClient.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_PremiumConcurrencyManager
    {
        #region Fields (1) 

        private static IPremiumConcurrencyManager _PremiumConcurrencyManager;

        #endregion Fields 

        #region Methods (3) 

        // Public Methods (3) 

        public static IPremiumConcurrencyManager Get(int depth = 0)
        {
            if (_PremiumConcurrencyManager != null)
            {
                return _PremiumConcurrencyManager;
            }
            PremiumConcurrencyManager premiumConcurrencyManager;
            lock (typeof (IPremiumConcurrencyManager))
            {
                if (_PremiumConcurrencyManager != null)
                {
                    return _PremiumConcurrencyManager;
                }
                premiumConcurrencyManager = new PremiumConcurrencyManager(Kernel_ApplicationCulture.Get(depth + 1), Kernel_RadioDataRepository.Get(depth + 1), Kernel_MusicClientFactory.Get(depth + 1), Kernel_UserEntitlements.Get(depth + 1), Kernel_MessageBox.Get(depth + 1), Kernel_ApplicationDispatcherService.Get(depth + 1));
                _PremiumConcurrencyManager = premiumConcurrencyManager;
            }
            // Set after publication, so if resolving the sign-in manager leads back to this Get,
            // it returns the stored instance rather than building a second one.
            premiumConcurrencyManager.SignInManager = Kernel_SignInManager.Get(depth + 1);
            return _PremiumConcurrencyManager;
        }

        /// <summary>
        /// Clearing does not reach objects that already hold the manager; they keep the old
        /// instance.
        /// </summary>
        public static void Clear()
        {
            _PremiumConcurrencyManager = null;
        }
        public static void Rebind(IPremiumConcurrencyManager value)
        {
            _PremiumConcurrencyManager = value;
        }

        #endregion Methods 
    }
}
#pragma warning restore 419

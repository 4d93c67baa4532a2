/*
 * Lazily builds one SignInManager and caches it; Kernel_SignInManager,
 * Kernel_AuthHeaderDataProvider and Kernel_BackgroundAuthorisationProvider each fetch it from here
 * and hand it out under their own interface. Get creates the object under a lock with its two
 * constructor dependencies, stores it, and only then fills its settable dependencies from other
 * Kernel_ getters. Clear and Rebind change only the field here; the wrapper classes keep whatever
 * reference they cached earlier until they are cleared too.
 */
using Nokia.Media.MusicClient.Models.Account;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A singleton instance of <see cref="Nokia.Media.MusicClient.Models.Account.SignInManager"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated Dependency Injection Code")]
    [CoverageExcludeAttribute]
    public static class Concrete_SignInManager
    {
        /// <summary>
        /// Stays null until the first Get or a Rebind, after which every caller receives this same
        /// reference.
        /// </summary>
        private static SignInManager _SignInManager = null;
        /// <summary>
        /// Gets the instance <see cref="Nokia.Media.MusicClient.Models.Account.SignInManager"/>.
        /// </summary>
        /// <param name="depth">The current call depth when constructing dependencies.</param>
        /// <returns>The instance <see cref="Nokia.Media.MusicClient.Models.Account.SignInManager"/>.</returns>
        public static Nokia.Media.MusicClient.Models.Account.SignInManager Get(int depth = 0)
        {
            // Early out to avoid unnecessary locking
            if (null != _SignInManager)
            {
                // Lock-free fast path; it also returns a Rebind value as is, so property injection
                // is never applied to a rebound object.
                return _SignInManager;
            }
            // Locks on the Type object for SignInManager, so any other code locking that same type
            // contends with this creation.
            lock (typeof(Nokia.Media.MusicClient.Models.Account.SignInManager))
            {
                // A thread that waited here while another thread built the instance takes that
                // instance. It returns inside the lock and skips the property assignments below,
                // so they run once per created instance.
                if (null != _SignInManager)
                {
                    return _SignInManager;
                }
                // Both constructor dependencies are resolved before the assignment, so the field
                // stays null until the constructor has finished.
                _SignInManager = new Nokia.Media.MusicClient.Models.Account.SignInManager(
                        Nokia.Media.MusicClient.DependencyInjection.Kernel_NokiaAccountProxy.Get(depth + 1),
                        Nokia.Media.MusicClient.DependencyInjection.Kernel_PlayerEventsManager.Get(depth + 1));
            }
            // Property injection runs outside the lock on the creating thread only. The field is
            // already set, so a getter below that calls back into this Get takes the early return
            // and gets this instance instead of building a second one. Each getter receives depth
            // + 1; a top-level call with depth 0 passes 1.
            _SignInManager.ApplicationCulture =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_ChangeApplicationCulture.Get(depth + 1);
            _SignInManager.ApplicationDispatcher =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationDispatcherService.Get(depth + 1);
            _SignInManager.ApplicationScopeProgressIndicator =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationScopeProgressIndicator.Get(depth + 1);
            _SignInManager.ClientLogger =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_MusicClientLogger.Get(depth + 1);
            _SignInManager.ApplicationSettings =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationSettings.Get(depth + 1);
            _SignInManager.ApplicationState =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationState.Get(depth + 1);
            _SignInManager.DeviceEntitlements =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_DeviceEntitlements.Get(depth + 1);
            _SignInManager.DeviceIdentifiers =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_DeviceIdentifiers.Get(depth + 1);
            _SignInManager.DeviceInfo =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_DeviceInfo.Get(depth + 1);
            // Several getters here do not match the property name: ApplicationCulture comes from
            // Kernel_ChangeApplicationCulture, PanoModel from Kernel_PanoramaModel and
            // Subscription from Kernel_SubscriptionTemp.
            _SignInManager.FeatureInjection =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_FeatureInjection.Get(depth + 1);
            _SignInManager.MusicClientAnalytics =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_MusicClientAnalytics.Get(depth + 1);
            _SignInManager.NmuActivation =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_NmuActivation.Get(depth + 1);
            _SignInManager.NokiaAccountSettings =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_NokiaAccountSettings.Get(depth + 1);
            _SignInManager.PanoModel =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_PanoramaModel.Get(depth + 1);
            _SignInManager.Serialiser =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_Serialiser.Get(depth + 1);
            _SignInManager.StoreSettings =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_StoreSettings.Get(depth + 1);
            _SignInManager.Subscription =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_SubscriptionTemp.Get(depth + 1);
            _SignInManager.UserEntitlements =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_UserEntitlements.Get(depth + 1);
            // Returns the field rather than a local, so a Clear or Rebind made during injection
            // changes what this call returns.
            return _SignInManager;
        }
        /// <summary>
        /// Clears the singleton instance so that it will be recreated the next time it is requested.
        /// </summary>
        public static void Clear()
        {
            // The next Get builds and injects a new SignInManager; Kernel_SignInManager and the
            // other wrappers still return the old one.
            _SignInManager = null;
        }
        /// <summary>
        /// Binds the singleton instance to a specified object.
        /// </summary>
        /// <param name="value">The object to bind to.</param>
        public static void Rebind(Nokia.Media.MusicClient.Models.Account.SignInManager value)
        {
            // Wrappers that have not cached yet will pick up this value on their first Get.
            _SignInManager = value;
        }
    }
}

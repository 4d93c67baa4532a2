/*
 * Lazily builds the one ISubscriptionTemp, a Subscription created from ten constructor
 * dependencies and then given the audio quality manager, logger, music API factory and sign-in
 * manager as properties. Constructor arguments are resolved inside the lock before the field is
 * set, and property dependencies after it is published, outside the lock. Clear and Rebind replace
 * only the stored reference.
 */
using Nokia.Media.MusicClient.Models.Subscription;

#pragma warning disable 419
namespace Nokia.Media.MusicClient.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_SubscriptionTemp
    {
        #region Fields (1) 

        private static ISubscriptionTemp _SubscriptionTemp;

        #endregion Fields 

        #region Methods (3) 

        // Public Methods (3) 

        public static ISubscriptionTemp Get(int depth = 0)
        {
            if (_SubscriptionTemp != null)
            {
                return _SubscriptionTemp;
            }
            Subscription subscription;
            lock (typeof (ISubscriptionTemp))
            {
                if (_SubscriptionTemp != null)
                {
                    return _SubscriptionTemp;
                }
                // The ten arguments are positional and must stay in the Subscription constructor's
                // order. Resolving the subscription processor here can build it, together with its
                // payment and polling providers.
                subscription = new Subscription(Kernel_UserEntitlements.Get(depth + 1),
                    Kernel_MessageBox.Get(depth + 1), Kernel_SubscriptionProcessor.Get(depth + 1),
                    Kernel_StoreSettings.Get(depth + 1), Kernel_ApplicationDispatcherService.Get(depth + 1),
                    Kernel_MusicClientAnalytics.Get(depth + 1),
                    Kernel_Serialiser.Get(depth + 1),
                    Kernel_ApplicationSettings.Get(depth + 1),
                    Kernel_NavigationModel.Get(depth + 1),
                    Kernel_DeviceIdentifiers.Get(depth + 1));
                _SubscriptionTemp = subscription;
            }
            subscription.AudioQualityManager = Kernel_AudioQualityManager.Get(depth + 1);
            subscription.ClientLogger = Kernel_MusicClientLogger.Get(depth + 1);
            // MusicApiFactory receives the same music client factory singleton that other kernels
            // pass as their client factory.
            subscription.MusicApiFactory = Kernel_MusicClientFactory.Get(depth + 1);
            subscription.SignInManager = Kernel_SignInManager.Get(depth + 1);
            return _SubscriptionTemp;
        }

        public static void Clear()
        {
            _SubscriptionTemp = null;
        }
        public static void Rebind(ISubscriptionTemp value)
        {
            _SubscriptionTemp = value;
        }

        #endregion Methods 
    }
}
#pragma warning restore 419

/*
 * Lazily builds one SubscriptionPollingProvider from the music client factory singleton. The OPE
 * UI and subscription processor kernels both pass this same instance to their constructors.
 */
using Nokia.Payments.Deprecated.Subscription;

#pragma warning disable 419
namespace Nokia.Media.MusicClient.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_SubscriptionPollingProvider
    {
        private static ISubscriptionPollingProvider _SubscriptionPollingProvider;

        public static ISubscriptionPollingProvider Get(int depth = 0)
        {
            if (_SubscriptionPollingProvider != null)
            {
                return _SubscriptionPollingProvider;
            }
            lock (typeof (ISubscriptionPollingProvider))
            {
                if (_SubscriptionPollingProvider != null)
                {
                    return _SubscriptionPollingProvider;
                }
                // Construction happens inside the lock while the field is still null. Concurrent
                // first callers block here and then leave by the inner check instead of
                // constructing again.
                _SubscriptionPollingProvider = new SubscriptionPollingProvider(Kernel_MusicClientFactory.Get(depth + 1));
                return _SubscriptionPollingProvider;
            }
        }

        public static void Clear()
        {
            _SubscriptionPollingProvider = null;
        }
        public static void Rebind(ISubscriptionPollingProvider value)
        {
            _SubscriptionPollingProvider = value;
        }
        
    }
}
#pragma warning restore 419

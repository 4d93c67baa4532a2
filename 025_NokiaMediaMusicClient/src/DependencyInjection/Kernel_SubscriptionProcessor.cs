/*
 * Lazily builds one SubscriptionProcessor, passing the music client factory, serialiser, payment
 * provider and subscription polling provider into its constructor while holding this class's lock.
 */
using Nokia.Payments.Deprecated.Subscription;

#pragma warning disable 419
namespace Nokia.Media.MusicClient.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_SubscriptionProcessor
    {
        #region Fields (1) 

        private static ISubscriptionProcessor _SubscriptionProcessor;

        #endregion Fields 

        #region Methods (3) 

        // Public Methods (3) 

        public static ISubscriptionProcessor Get(int depth = 0)
        {
            if (_SubscriptionProcessor != null)
            {
                return _SubscriptionProcessor;
            }
            lock (typeof (ISubscriptionProcessor))
            {
                if (_SubscriptionProcessor != null)
                {
                    return _SubscriptionProcessor;
                }
                // Kernel_SubscriptionTemp resolves this processor for its Subscription, so the
                // first Get of that kernel triggers this build. The payment provider resolved here
                // also wires up the Ope, OPE settings and OPE UI kernels.
                _SubscriptionProcessor = new SubscriptionProcessor(Kernel_MusicClientFactory.Get(depth + 1), Kernel_Serialiser.Get(depth + 1), Kernel_PaymentProvider.Get(depth + 1), Kernel_SubscriptionPollingProvider.Get(depth + 1));
                return _SubscriptionProcessor;
            }
        }

        public static void Clear()
        {
            _SubscriptionProcessor = null;
        }
        public static void Rebind(ISubscriptionProcessor value)
        {
            _SubscriptionProcessor = value;
        }

        #endregion Methods 
    }
}
#pragma warning restore 419

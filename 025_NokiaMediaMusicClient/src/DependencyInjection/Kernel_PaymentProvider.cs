/*
 * Lazily creates the app's single IPaymentProvider as an OpePaymentProvider, then wires the
 * dispatcher, Ope, OPE settings and OPE UI into its properties outside the lock. The subscription
 * processor and OPE payment processor kernels both receive this same instance.
 */
using Nokia.Payments.Deprecated.Provider;
using Nokia.Media.MusicClient.Models.Payment;

#pragma warning disable 419
namespace Nokia.Media.MusicClient.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_PaymentProvider
    {
        #region Fields (1) 

        private static IPaymentProvider _PaymentProvider;

        #endregion Fields 

        #region Methods (3) 

        // Public Methods (3) 

        public static IPaymentProvider Get(int depth = 0)
        {
            if (_PaymentProvider != null)
            {
                return _PaymentProvider;
            }
            OpePaymentProvider paymentProvider;
            lock (typeof (IPaymentProvider))
            {
                if (_PaymentProvider != null)
                {
                    return _PaymentProvider;
                }
                paymentProvider = new OpePaymentProvider();
                _PaymentProvider = paymentProvider;
            }
            paymentProvider.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);
            paymentProvider.Ope = Kernel_Ope.Get(depth + 1);
            paymentProvider.OpeSettings = Kernel_OpeSettings.Get(depth + 1);
            // Resolving the OPE UI can build it, and the subscription polling provider with it.
            // Because this provider is already published, a path leading back here returns it
            // rather than recursing.
            paymentProvider.OpeUI = Kernel_OpeUI.Get(depth + 1);
            return _PaymentProvider;
        }

        public static void Clear()
        {
            _PaymentProvider = null;
        }
        public static void Rebind(IPaymentProvider value)
        {
            _PaymentProvider = value;
        }

        #endregion Methods 
    }
}
#pragma warning restore 419

/*
 * Lazily creates one PaymentProcessor, stores it, and then fills its device identifiers, music
 * client factory, dispatcher and sign-in manager properties. The download pipeline kernel takes
 * this singleton as a constructor argument.
 */
using Nokia.Media.MusicClient.Models.DownloadWorkflow.PaymentProcessing;

#pragma warning disable 419
namespace Nokia.Media.MusicClient.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_PaymentProcessor
    {
        #region Fields (1) 

        private static IPaymentProcessor _PaymentProcessor;

        #endregion Fields 

        #region Methods (3) 

        // Public Methods (3) 

        public static IPaymentProcessor Get(int depth = 0)
        {
            if (_PaymentProcessor != null)
            {
                return _PaymentProcessor;
            }
            PaymentProcessor paymentProcessor;
            // This is a double-checked lock: the unlocked test keeps the common path lock-free,
            // and the repeated test inside stops a second PaymentProcessor from replacing one that
            // another thread has just stored.
            lock (typeof (IPaymentProcessor))
            {
                if (_PaymentProcessor != null)
                {
                    return _PaymentProcessor;
                }
                paymentProcessor = new PaymentProcessor();
                _PaymentProcessor = paymentProcessor;
            }
            paymentProcessor.DeviceIdentifiers = Kernel_DeviceIdentifiers.Get(depth + 1);
            paymentProcessor.MusicClientFactory = Kernel_MusicClientFactory.Get(depth + 1);
            paymentProcessor.Dispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);
            paymentProcessor.SignInManager = Kernel_SignInManager.Get(depth + 1);
            return _PaymentProcessor;
        }

        public static void Clear()
        {
            _PaymentProcessor = null;
        }
        /// <summary>
        /// Rebind sets the field without the lock and without wiring, so the supplied object must
        /// already have its dependencies.
        /// </summary>
        public static void Rebind(IPaymentProcessor value)
        {
            _PaymentProcessor = value;
        }

        #endregion Methods 
    }
}
#pragma warning restore 419

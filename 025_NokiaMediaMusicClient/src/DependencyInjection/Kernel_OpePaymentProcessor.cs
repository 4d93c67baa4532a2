/*
 * Lazily creates one OpePaymentProcessor with a parameterless constructor and publishes it. It
 * then injects the logger, payment provider, store settings, dispatcher and sign-in manager by
 * property. The payment provider comes from Kernel_PaymentProvider, which in turn reaches the OPE
 * UI and subscription polling kernels.
 */
using Nokia.Media.MusicClient.Models.DownloadWorkflow.OpePaymentProcessing;

#pragma warning disable 419
namespace Nokia.Media.MusicClient.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_OpePaymentProcessor
    {
        private static IOpePaymentProcessor _OpePaymentProcessor;

        public static IOpePaymentProcessor Get(int depth = 0)
        {
            if (_OpePaymentProcessor != null)
            {
                return _OpePaymentProcessor;
            }
            OpePaymentProcessor opePaymentProcessor;
            lock (typeof (IOpePaymentProcessor))
            {
                if (_OpePaymentProcessor != null)
                {
                    return _OpePaymentProcessor;
                }
                opePaymentProcessor = new OpePaymentProcessor();
                _OpePaymentProcessor = opePaymentProcessor;
            }
            // Setting properties after the field is published lets any of these dependencies
            // resolve this processor again without building a second one. The dependencies are
            // resolved in the order they are assigned.
            opePaymentProcessor.ClientLogger = Kernel_MusicClientLogger.Get(depth + 1);
            opePaymentProcessor.PaymentProvider = Kernel_PaymentProvider.Get(depth + 1);
            opePaymentProcessor.StoreSettings = Kernel_StoreSettings.Get(depth + 1);
            opePaymentProcessor.Dispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);
            opePaymentProcessor.SignInManager = Kernel_SignInManager.Get(depth + 1);
            return _OpePaymentProcessor;
        }

        public static void Clear()
        {
            _OpePaymentProcessor = null;
        }
        public static void Rebind(IOpePaymentProcessor value)
        {
            _OpePaymentProcessor = value;
        }
    }
}
#pragma warning restore 419

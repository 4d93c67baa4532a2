using Nokia.Media.MusicClient.Models.DownloadWorkflow.PaymentProcessing;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A singleton instance of <see cref="Nokia.Media.MusicClient.Models.DownloadWorkflow.PaymentProcessing.ConfirmPurchaseMessageBox"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated Dependency Injection Code")]
    [CoverageExcludeAttribute]
    public static class Kernel_ConfirmPurchaseMessageBox
    {
        /// <summary>
        /// Shared purchase confirmation. It is null until first requested and after Clear.
        /// </summary>
        private static IConfirmPurchaseMessageBox _ConfirmPurchaseMessageBox = null;
        /// <summary>
        /// Gets the instance <see cref="Nokia.Media.MusicClient.Models.DownloadWorkflow.PaymentProcessing.ConfirmPurchaseMessageBox"/>.
        /// </summary>
        /// <param name="depth">The current call depth when constructing dependencies.</param>
        /// <returns>The instance <see cref="Nokia.Media.MusicClient.Models.DownloadWorkflow.PaymentProcessing.ConfirmPurchaseMessageBox"/>.</returns>
        public static Nokia.Media.MusicClient.Models.DownloadWorkflow.PaymentProcessing.IConfirmPurchaseMessageBox Get(int depth = 0)
        {
            // Early out to avoid unnecessary locking
            if (null != _ConfirmPurchaseMessageBox)
            {
                return _ConfirmPurchaseMessageBox;
            }
            ConfirmPurchaseMessageBox confirmPurchaseMessageBox;
            // Checked again under the lock, because another thread may have created the instance
            // in the meantime.
            lock (typeof(Nokia.Media.MusicClient.Models.DownloadWorkflow.PaymentProcessing.IConfirmPurchaseMessageBox))
            {
                if (null != _ConfirmPurchaseMessageBox)
                {
                    return _ConfirmPurchaseMessageBox;
                }
                confirmPurchaseMessageBox = new ConfirmPurchaseMessageBox();
                // Published before the properties are set, so a concurrent caller can see a null
                // MessageBox or SignInManager for a short time.
                _ConfirmPurchaseMessageBox = confirmPurchaseMessageBox;
            }
            confirmPurchaseMessageBox.MessageBox =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_MessageBox.Get(depth + 1);
            // Takes the interface view of the sign-in manager, which is cached separately from the
            // concrete one.
            confirmPurchaseMessageBox.SignInManager =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_SignInManager.Get(depth + 1);
            confirmPurchaseMessageBox.StoreSettings =
                Nokia.Media.MusicClient.DependencyInjection.Kernel_StoreSettings.Get(depth + 1);
            return _ConfirmPurchaseMessageBox;
        }
        /// <summary>
        /// Clears the singleton instance so that it will be recreated the next time it is requested.
        /// </summary>
        public static void Clear()
        {
            // Clearing this does not clear the message box it wraps.
            _ConfirmPurchaseMessageBox = null;
        }
        /// <summary>
        /// Binds the singleton instance to a specified object.
        /// </summary>
        /// <param name="value">The object to bind to.</param>
        public static void Rebind(Nokia.Media.MusicClient.Models.DownloadWorkflow.PaymentProcessing.IConfirmPurchaseMessageBox value)
        {
            _ConfirmPurchaseMessageBox = value;
        }
    }
}

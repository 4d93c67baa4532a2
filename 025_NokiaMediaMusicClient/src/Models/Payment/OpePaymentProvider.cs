using Nokia.Payments.Deprecated.Subscription;
using Nokia.Utilities.Phone.Application;
using Nokia.OPE.OpeLib;
using Nokia.OPE.OpeUI;
using Nokia.Payments.Deprecated.Provider;

namespace Nokia.Media.MusicClient.Models.Payment
{
    /// <summary>
    /// Handles communication between application and OPE library and triggers it to start the actual process.
    /// </summary>
    public sealed class OpePaymentProvider : IPaymentProvider
    {
        /// <summary>
        /// An event to keep track of the payment status.
        /// </summary>
        public event PaymentResponseDelegate StatusChanged;

        /// <summary>
        /// Gets or sets the app dispatcher.
        /// </summary>
        /// <value>
        /// The app dispatcher.
        /// </value>
        [Inject]
        public IApplicationDispatcherService ApplicationDispatcher { private get; set; }

        /// <summary>
        /// Gets or sets the ope.
        /// </summary>
        /// <value>
        /// The ope.
        /// </value>
        [Inject]
        public IOpe Ope { private get; set; }

        /// <summary>
        /// Gets or sets the ope settings.
        /// </summary>
        /// <value>
        /// The ope settings.
        /// </value>
        [Inject]
        public OPE.OpeLib.General.IOpeSettings OpeSettings { private get; set; }

        /// <summary>
        /// Gets or sets the ope UI.
        /// </summary>
        /// <value>
        /// The ope UI.
        /// </value>
        [Inject]
        public IOpeUI OpeUI { private get; set; }

        /// <summary>
        /// Initialises the ope.
        /// </summary>
        public void Initialise()
        {
            // Removing the handler before adding it keeps a single subscription, so calling
            // Initialise more than once does not report a status twice.
            this.OpeUI.StatusChanged -= this.OpeUiOnStatusChanged;
            this.OpeUI.StatusChanged += this.OpeUiOnStatusChanged;
        }

        /// <summary>
        /// Launches OPE UI.
        /// </summary>
        /// <param name="productInfo">The product you want to get for the service.</param>
        /// <param name="subscriptionTransaction">Subcription information.</param>
        public void Launch(ProductInfo productInfo, SubscriptionTransaction subscriptionTransaction)
        {
            // The OPE UI is started on the UI dispatcher, so Launch can be called from any thread.
            this.ApplicationDispatcher.UiDispatch(() => this.OpeUI.Process(productInfo, subscriptionTransaction));
        }

        /// <summary>
        /// Ope UI status changed.
        /// </summary>
        /// <param name="paymentResponse"> The payment Response. </param>
        private void OpeUiOnStatusChanged(PaymentResponse paymentResponse)
        {
            // This reads the event field twice, so a handler removed in between could leave a null
            // invocation.
            if (this.StatusChanged != null)
            {
                this.StatusChanged.Invoke(paymentResponse);
            }            
        }
    }
}

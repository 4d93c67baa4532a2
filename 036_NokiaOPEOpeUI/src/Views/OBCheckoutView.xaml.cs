namespace Nokia.OPE.OpeUI.Views
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Navigation;
    using Microsoft.Phone.Controls;
    using General;
    using Models;
    using ViewModels;

    public partial class OBCheckoutView : PhoneApplicationPage
    {
        /// <summary>
        ///     Reference to the ViewModel
        /// </summary>
        private readonly OBCheckoutViewModel viewModel = Kernel.OBCheckoutViewModel;

        /// <summary>
        ///     Initializes a new instance of the OBCheckoutView class.
        /// </summary>
        public OBCheckoutView()
        {
            InitializeComponent();
        }

        /// <summary>
        ///     Overridden method fired when the back button has been pressed.
        /// </summary>
        /// <param name="e">the event args.</param>
        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            var result = this.viewModel.HandleBackButtonPress();
            switch (result)
            {
                case CheckoutBackHandlerResult.Cancel:
                    e.Cancel = true;
                    break;
                case CheckoutBackHandlerResult.GoBack:
                    base.OnBackKeyPress(e);
                    break;
                case CheckoutBackHandlerResult.GoBackAndNotify:
                    this.viewModel.NotifyParentApplication();
                    base.OnBackKeyPress(e);
                    break;
            }
        }

        #region Events

        /// <summary>
        /// Event handler for the NavigatedTo event.
        /// </summary>
        /// <param name="e">The event args.</param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            LayoutRoot.DataContext = this.viewModel;
            this.viewModel.NavigatedTo();

            // The flag is cleared first so coming back to this page does not repeat the purchase.
            if (this.viewModel.ContinuePurchase)
            {
                this.viewModel.ContinuePurchase = false;
                this.viewModel.PurchaseProduct();
            }

            base.OnNavigatedTo(e);
        }

        #endregion
    }
}

/*
 * Navigation targets for the library's pages, each a component path to a XAML page inside the
 * Nokia.OPE.OpeUI assembly.
 */
namespace Nokia.OPE.OpeUI.Views
{
    /// <summary>
    ///     hold's the views Uri's for navigation
    /// </summary>
    public static class ViewUri
    {
        #region Constants

        public const string AddCard = "/Nokia.OPE.OpeUI;component/Views/AddCardView.xaml";

        public const string Checkout = "/Nokia.OPE.OpeUI;component/Views/CheckoutView.xaml";
        
        /// <summary>
        /// The CSC page reads its view model from PhoneApplicationService state under
        /// "CSCViewModel", so that entry must be stored before navigating here.
        /// </summary>
        public const string Csc = "/Nokia.OPE.OpeUI;component/Views/CSCView.xaml";

        public const string OBCheckout = "/Nokia.OPE.OpeUI;component/Views/OBCheckoutView.xaml";
        #endregion
    }
}

/*
 * Code-behind for a product drill-down page. On navigation it reads the product's id, name,
 * referral id and type from the query string when the view model is uninitialised. It then
 * initialises the view model with a MediaElementAdapter over ClipPlayer. The first "Product"
 * change binds the collaborators list and may drop a pivot item. Recommendations load lazily:
 * selecting the last pivot item while nothing is bound starts BindingDelay, and its completion
 * runs the recommendations command and binds the list. Leaving by Back aborts the view model's
 * secure operation.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Navigation;
using Nokia.Media.MusicClient.Models.Media;
using Microsoft.Phone.Controls;

namespace Nokia.Media.MusicClient.Pages.Store
{
    using System.Diagnostics.CodeAnalysis;
    using Nokia.Service.Media.Types.Store;

    [CoverageExclude]
    public partial class StoreProductDrilldown : StoreProductDrilldownCore
    {
        private string _productId;
        private string _productName;
        private ProductType _productType;
        private string _productTypeString;
        private string _referralId;

        [SuppressMessage("ncrunch: no coverage", "CC1015", Justification = "Auto generated constructor")]
        public StoreProductDrilldown()
            : base()
        {
            this.InitializeComponent();
        }

        protected override void DoNavigateToViewModel()
        {
            if (!ViewModel.IsInitialised)
            {
                NavigationContext.QueryString.TryGetValue("productId", out _productId);
                NavigationContext.QueryString.TryGetValue("productName", out _productName);
                NavigationContext.QueryString.TryGetValue("ReferralId", out _referralId);

                // TryParse runs only when the key exists. If "productType" is missing or does not
                // parse, the type falls back to Track.
                if (!NavigationContext.QueryString.TryGetValue("productType", out _productTypeString)
                    || !_productTypeString.TryParse(out _productType))
                {
                    _productType = ProductType.Track;
                }
            }

            // The handler removes itself after the first "Product" change and is also removed in
            // OnNavigatedFrom, so it fires for at most one product load per visit. It is attached
            // before the load starts, so a quick load is not missed.
            ViewModel.PropertyChanged += OnViewModelPropertyChanged;
            ViewModel.Initialise(_productId, _productName, _productType, _referralId, new MediaElementAdapter(ClipPlayer));
            ViewModel.NavigatedTo();
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            ViewModel.PropertyChanged -= OnViewModelPropertyChanged;

            // Forward navigation away leaves the secure operation running; only Back aborts it.
            if (e.NavigationMode == NavigationMode.Back)
            {
                ViewModel.AbortSecureOperation();
            }
            base.OnNavigatedFrom(e);
        }

        protected override void OnRemoveDataContexts()
        {
            // Setting this back to null lets the next selection of the last pivot item start
            // BindingDelay again.
            RecommendedAlbumsListBox.ItemsSource = null;
        }

        /// <summary>
        /// Completion handler for BindingDelay, which ProductDrilldownPivotSelectionChanged starts.
        /// </summary>
        private void OnBindingDelayCompleted(object sender, EventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.InitialiseRecommendationsCommand.Execute(null);
            }

            RecommendedAlbumsListBox.ItemsSource = ViewModel.Recommendations;
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Product")
            {
                // The credits are built from the product, which loads (off the UI thread) after the page is bound.
                Dispatcher.BeginInvoke(() => CollaboratorsListBox.ItemsSource = ViewModel.Collaborators);

                // Example: with three pivot items and zero collaborators, index 1 is removed,
                // leaving two. A later check would find Count 2 and remove nothing.
                if (ViewModel.Collaborators.Count < 1
                    && ProductDrilldownPivot.Items.Count > 2)
                {
                    ProductDrilldownPivot.Items.Remove(ProductDrilldownPivot.Items[1]);
                }

                ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }
        }

        private void ProductDrilldownPivotSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The purchase bar's content shows only on the first pivot item.
            PurchaseBar.IsContentVisible = ProductDrilldownPivot.SelectedIndex == 0;

            // A null ItemsSource means the recommendations are not bound yet, so BindingDelay
            // starts at most once per binding.
            if (ProductDrilldownPivot.SelectedIndex == ProductDrilldownPivot.Items.Count - 1
                && RecommendedAlbumsListBox.ItemsSource == null)
            {
                BindingDelay.Begin();
            }
        }
    }
}

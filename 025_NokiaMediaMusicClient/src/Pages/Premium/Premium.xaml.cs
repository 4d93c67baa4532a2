/*
 * Starts the subscription payment only when the page is opened by new navigation with
 * InitPayment=true in the query string; back navigation, a missing value, false or a non-bool
 * value all skip it.
 */
using Nokia.Media.MusicClient.ViewModels;
using System.Windows.Navigation;

namespace Nokia.Media.MusicClient.Pages.Premium
{
    [CoverageExclude]
    public partial class Premium : PremiumCore
    {
        public Premium()
        {
            this.InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            string queryString;
            this.NavigationContext.QueryString.TryGetValue("InitPayment", out queryString);
            bool doPayment;
            if (queryString != null && bool.TryParse(queryString, out doPayment))
            {
                if (doPayment && e.NavigationMode == NavigationMode.New)
                    ViewModel.InitSubscriptionCommand();
            }
        }
    }
}

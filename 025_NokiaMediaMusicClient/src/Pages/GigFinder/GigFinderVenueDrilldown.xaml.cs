/*
 * Loads a venue into the view model from the venueId query value when the page is shown.
 */
using System.Windows.Navigation;

namespace Nokia.Media.MusicClient.Pages.GigFinder
{
    public partial class GigFinderVenueDrilldown : GigFinderVenueDrilldownCore
    {
        public GigFinderVenueDrilldown()
        {
            this.InitializeComponent();
        }
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // Re-initialise on a new forward navigation, when no venue is loaded, or when resuming
            if ((e.NavigationMode != NavigationMode.Back && e.IsNavigationInitiator) ||
                (ViewModel.CurrentVenue == null || !(e.IsNavigationInitiator && ViewModel.CurrentVenue != null)))
            {
                string venueId;

                NavigationContext.QueryString.TryGetValue("venueId", out venueId);

                // A missing venueId passes null to Initialise.
                ViewModel.Initialise(venueId);
            }
        }
    }
}

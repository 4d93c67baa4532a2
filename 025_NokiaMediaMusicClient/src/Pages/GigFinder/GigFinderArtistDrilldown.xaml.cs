/*
 * Code-behind for the gig finder artist drilldown page. On navigation to it, the page may read
 * artistId, artistName and filter from the query string and pass them to the view model's
 * Initialise. The filter becomes a flag that is true only when its value is location, in any
 * letter case.
 */
using System;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Nokia.Music.Types;

namespace Nokia.Media.MusicClient.Pages.GigFinder
{
    [CoverageExcludeAttribute]
    public partial class GigFinderArtistDrilldown
    {
        public GigFinderArtistDrilldown()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // The condition is false only for a Back navigation that the app itself started while
            // the view model already holds an artist name, so that state is kept. A forward
            // navigation, an external return (IsNavigationInitiator false) or a null ArtistName
            // all reinitialise.
            if (
                (e.NavigationMode != NavigationMode.Back &&
                 e.IsNavigationInitiator) ||
                (ViewModel.ArtistName == null ||
                    !e.IsNavigationInitiator ||
                    this.ViewModel.ArtistName == null
                )
               )
            {
                string artistId;
                string artistName;
                string filter;
                this.NavigationContext.QueryString.TryGetValue("artistId", out artistId);
                this.NavigationContext.QueryString.TryGetValue("artistName", out artistName);
                this.NavigationContext.QueryString.TryGetValue("filter", out filter);

                // A missing filter stays null, and Equals on the literal then returns false, so
                // the view is not filtered by location.
                var isFilteredByLocation = "location".Equals(filter, StringComparison.InvariantCultureIgnoreCase);

                ViewModel.Initialise(artistId, artistName, isFilteredByLocation);
            }
        }
    }
}

/*
 * Saves a chosen gig or venue to a file named from its type and id, then opens the drilldown page;
 * that page reads the object back through RestoreGig or RestoreVenue, which build the same file
 * name. Searches go through the injected search view model, and the search page is opened only
 * when it is not already the current page. All injected properties must be set before any method
 * runs.
 */
using Nokia.Media.MusicClient.ViewModels.GigFinder;
using Nokia.Music.Private.Types.Gigs;
using Nokia.Utilities.Phone.Navigation;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.MusicClient.Models.Navigation
{
    public sealed class GigFinderSearchNavigationModel : IGigFinderSearchNavigation
    {
        [Inject]
        public GigFinderEventDrilldownViewModel GigContext { private get; set; }

        [Inject]
        public INavigationModel Navigation { get; set; }

        [Inject]
        public GigFinderSearchViewModel SearchContext { private get; set; }

        [Inject]
        public ISerialiser Serialiser { private get; set; }


        public void NavigateTo(Venue venue)
        {
            // A null venue does nothing: nothing is saved and there is no navigation.
            if (venue == null)
            {
                return;
            }

            // The venue is saved before navigating so the drilldown page can restore it from this
            // file, using the id passed in the query.
            string filename = MakeFileName<Venue>(venue.Id);
            Serialiser.Serialise(filename, venue);

            Navigation.NavigateTo("/Pages/GigFinder/GigFinderVenueDrilldown.xaml?venueId={0}", venue.Id);
        }

        public void NavigateTo(Gig gig)
        {
            if (gig == null)
            {
                return;
            }

            string filename = MakeFileName<Gig>(gig.Id);
            Serialiser.Serialise(filename, gig);

            Navigation.NavigateTo(string.Format("/Pages/GigFinder/GigFinderEventDrilldown.xaml?GigKey={0}", gig.Id));
        }

        public void NavigateToBlankSearch()
        {
            // An empty term skips the search itself, so this only brings up the search page.
            SearchFor(string.Empty);
        }

        public Gig RestoreGig(string id)
        {
            // This must build the same name that NavigateTo(Gig) used when saving, or the lookup
            // reads a different file.
            string filename = MakeFileName<Gig>(id);
            return Serialiser.Deserialize<Gig>(filename);
        }

        public Venue RestoreVenue(string id)
        {
            string filename = MakeFileName<Venue>(id);
            return Serialiser.Deserialize<Venue>(filename);
        }

        public void SearchFor(string searchTerm)
        {
            if (!string.IsNullOrEmpty(searchTerm))
            {
                // The async search is started but not awaited, so the navigation below goes ahead
                // while it runs.
                SearchContext.TextSearchCommand.ExecuteAsync(searchTerm);
            }

            const string url = "/Pages/GigFinder/GigFinderSearch.xaml";
            // The current page is compared with the bare path, and navigation is skipped when it
            // matches, so a second search page is not pushed.
            bool searchPageShown = Navigation.CurrentPage == url;
            if (!searchPageShown)
            {
                Navigation.NavigateTo(url);
            }
        }

        private static string MakeFileName<T>(string id) where T : class
        {
            // For example, a Gig with id "42" gives "Gig_42.dat". The type name keeps gig and
            // venue files with equal ids apart.
            return typeof(T).Name + "_" + id + ".dat";
        }
    }
}

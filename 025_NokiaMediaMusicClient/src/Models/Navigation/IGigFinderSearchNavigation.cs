using Microsoft.Phone.Controls;
using Nokia.Music.Private.Types.Gigs;
using Nokia.Utilities.Phone.Navigation;

namespace Nokia.Media.MusicClient.Models.Navigation
{
    /// <summary>
    /// Navigation within the gig finder: gigs, venues and search.
    /// </summary>
    public interface IGigFinderSearchNavigation
    {
        INavigationModel Navigation
        {
            get;
        }

        void NavigateTo(Gig gig);

        void NavigateTo(Venue venue);

        /// <summary>
        /// Opens the search screen with no search term.
        /// </summary>
        void NavigateToBlankSearch();

        /// <summary>
        /// Returns a Gig based on the String id used when navigating to the 
        /// Gig Search Results screens. This is used to support tombstoning.
        /// </summary>
        Gig RestoreGig(string id);

        /// <summary>
        /// Returns a venue based on the String used when navigating to the Gig 
        /// Search Results screens. This is used to support tombstoning.
        /// </summary>
        Venue RestoreVenue(string id);

        /// <summary>
        /// Starts a gig search for the given term.
        /// </summary>
        void SearchFor(string searchTerm);
    }
}

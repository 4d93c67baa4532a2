/*
 * Holds the current navigation page, which can be read and written; it is nullable, so it may be
 * unset.
 */
using GarvaTo.Features.UserHistory.Schema;

namespace GarvaTo.Features.Analytics.Collectors
{
    public interface INavigationCurrentPage
    {
        NavigationPage? CurrentPage { get; set; }
    }
}

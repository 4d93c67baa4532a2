/*
 * A shared holder for the current navigation page, null until one is set.
 */
using GarvaTo.Features.UserHistory.Schema;

namespace GarvaTo.Features.Analytics.Collectors
{
    public class NavigationCurrentPage : INavigationCurrentPage
    {
        public NavigationPage? CurrentPage { get; set; }
    }
}

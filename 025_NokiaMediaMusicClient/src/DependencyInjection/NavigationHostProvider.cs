/*
 * Supplies the navigation host; every Create call returns a new NavigationHost rather than a
 * shared instance.
 */
using Nokia.Utilities.Phone.Navigation;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    [CoverageExcludeAttribute]
    public sealed class NavigationHostProvider
    {       
        public INavigationHost Create()
        {
            return new NavigationHost();
        }
    }
}

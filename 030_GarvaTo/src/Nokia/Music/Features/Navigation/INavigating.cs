/*
 * Exposes a Navigating event that passes the navigation fields.
 */
namespace Nokia.Music.Features.Navigation
{
    public interface INavigating
    {
        event NavigationDelegate Navigating;
    }
}

/*
 * Opens a link string outside the app, in a browser.
 */
namespace GarvaTo.Features
{
    public interface IExternalNavigation
    {
        void RedirectToBrowser(string link);
    }
}

/*
 * Lets a view claim back-key presses; WeCare returns true when it handled one.
 */
namespace Nokia.Dormevo.Sdk.UI
{
    internal interface INavigation
    {
        bool HandleGoBack();
    }
}

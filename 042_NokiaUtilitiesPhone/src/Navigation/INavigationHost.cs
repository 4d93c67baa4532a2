namespace Nokia.Utilities.Phone.Navigation
{
    using Microsoft.Phone.Controls;

    /// <summary>
    /// Gives the navigation model the application's frame.
    /// </summary>
    public interface INavigationHost
    {
        PhoneApplicationFrame RootFrame { get; }
    }
}

namespace Nokia.Utilities.Phone.Navigation
{
    using System;
    using System.Windows.Navigation;

    /// <summary>
    /// Page navigation for view models: pages are named by their path (e.g. "/Pages/Main/MainPage.xaml"),
    /// optionally with a query whose {0}, {1}... placeholders are filled with escaped arguments.
    /// </summary>
    public interface INavigationModel
    {
        /// <summary>Raised after each completed navigation.</summary>
        event EventHandler<NavigationEventArgs> Navigated;

        bool CanGoBack { get; }

        /// <summary>Gets the path of the page shown, without its query.</summary>
        string CurrentPage { get; }

        /// <summary>Gets the path of the page Back returns to (the newest back entry), without its query; null when there is none.</summary>
        string MostRecentPage { get; }

        /// <summary>Returns to the previous page, if there is one.</summary>
        void GoBack(bool useTransition = true);

        void NavigateTo(string page, params object[] args);

        /// <summary>Navigates to the page and drops the page navigated from from the back stack.</summary>
        void NavigateToAndReplace(string page, params object[] args);

        /// <summary>Opens a deep link: a page path, a web address (in the browser) or the app's own protocol link.</summary>
        void NavigateToDeepLink(Uri deepLink);

        /// <summary>Runs the action once, after the next completed navigation.</summary>
        void OnNavigatedDoOnce(Action action);

        /// <summary>Drops the newest back entry.</summary>
        void RemoveBackEntry();

        /// <summary>
        /// Returns to the page, dropping the back entries above it; when the page is not in the back stack,
        /// navigates to the fallback page and makes it the only page.
        /// </summary>
        void RemoveBackEntryUntil(string page, string fallbackPage);
    }
}

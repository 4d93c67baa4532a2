using Nokia.Music.Features.UserHistory;
using Nokia.Music.Features.UserHistory.Schema;

namespace Nokia.Music.Features.Analytics.Collectors
{
    /// <summary>
    /// Builds up the path of the current navigation (page, subpage, control, source tag and end
    /// point) and reports it as navigation fields.
    /// </summary>
    public interface INavigationAnalyticsCollector
    {
        /// <summary>
        /// Gets the page that is currently being navigated to.
        /// NULL if no navigation is taking place.
        /// </summary>
        NavigationPage? CurrentPage { get; }  

        /// <summary>
        /// Register the navigation to a page.
        /// </summary>
        /// <param name="page">The page being navigated to.</param>
        void RegisterPage(NavigationPage page);

        /// <summary>
        /// Registers a subpage navigation with page and subpage.
        /// </summary>
        /// <param name="page">The root page being navigated to.</param>
        /// <param name="subPage">The subpage being navigated to.</param>
        void RegisterSubpageNavigation(NavigationPage page, NavigationSubPage? subPage);

        /// <summary>
        /// Register the navigation to a page subsection (usually within a panorama or pivot view).
        /// </summary>
        /// <param name="subPage">The subsection of the page being navigated to.</param>
        void RegisterSubPage(NavigationSubPage subPage);

        /// <summary>
        /// Register a control Interaction.
        /// </summary>
        /// <param name="control">The control interaction details.</param>
        void RegisterControl(NavigationControl control);

        /// <summary>
        /// Clear away the end point details.
        /// </summary>
        void RegisterEndPoint();

        /// <summary>
        /// Set the navigation end point.
        /// </summary>
        void RegisterSetEndPoint(NavigationPage page);

        /// <summary>
        /// Track the source tag of the page being navigated to.
        /// </summary>
        /// <param name="sourceTag">The source tag identifiing the navigation source.</param>
        void RegisterSourceTag(string sourceTag);

        /// <summary>
        /// The navigation between the recorded source 
        /// and destination points.
        /// </summary>
        /// <returns>navigation analytics</returns>
        NavigationFields CurrentNavigationAnalytics();  
    }
}

/*
 * Tracks navigation for analytics. Callers register the page, subpage, control, source tag, source
 * index, target id and end points, and CurrentNavigationAnalytics returns the result as
 * NavigationFields. CurrentPage is nullable, so it may be unset.
 */
using GarvaTo.Features.UserHistory;
using GarvaTo.Features.UserHistory.Schema;

namespace GarvaTo.Features.Analytics.Collectors
{
  public interface INavigationAnalyticsCollector
  {
    NavigationPage? CurrentPage { get; }

    void RegisterPage( NavigationPage page);

    /// <summary>
    /// The subpage is nullable, so a page can be registered with no subpage.
    /// </summary>
    void RegisterSubpageNavigation( NavigationPage page, NavigationSubPage? subPage);

    void RegisterSubPage( NavigationSubPage subPage);

    void RegisterControl( NavigationControl control);

    void RegisterEndPoint();

    void RegisterSetEndPoint( NavigationPage page);

    void RegisterSourceTag( string sourceTag);

    void RegisterSourceIndex(int index);

    void RegisterTargetId(string id);

    NavigationFields CurrentNavigationAnalytics();

    void ProcessAuxNavigation(NavigationPage page, NavigationControl control);
  }
}

using System;
using System.Windows.Navigation;
using Nokia.Service.Analytics;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Navigation;
using Xunit;

namespace Analytics.Tests
{
    /// <summary>
    /// 039's collector as the phone app wires it to the application's life cycle.
    /// </summary>
    [Collection("analytics")]
    public class AnalyticsCollectorTests
    {
        [Fact]
        public void QuittingBeforeAnyPageWasLoggedStopsTheSession()
        {
            Backend.SetConsent(true);
            Backend.App.MinimumBundleSize = 1;
            var settings = new ApplicationSettingsModel();
            settings.Set(Nokia.Service.Analytics.AnalyticsCollector.AnalyticsRecordingLevelKey, LogLevel.Primary | LogLevel.Secondary);
            var state = new ApplicationState();
            var collector = new Nokia.Service.Analytics.AnalyticsCollector(settings, new AnalyticsEngineProvider(new Settings(), new Device(), new Culture()), new NoNavigation(), state);
            collector.Initialise();

            state.TriggerClosing();
            Backend.App.Start("Home"); // the stop goes out with the next session's start

            Assert.NotNull(Backend.ReceivedEvent("Loading", "appClose"));
        }

        private sealed class NoNavigation : INavigationModel
        {
            public event EventHandler<NavigationEventArgs> Navigated { add { } remove { } }
            public bool CanGoBack { get { return false; } }
            public string CurrentPage { get { return null; } }
            public string MostRecentPage { get { return null; } }
            public void GoBack(bool useTransition = true) { }
            public void NavigateTo(string page, params object[] args) { }
            public void NavigateToAndReplace(string page, params object[] args) { }
            public void NavigateToDeepLink(Uri deepLink) { }
            public void OnNavigatedDoOnce(Action action) { }
            public void RemoveBackEntry() { }
            public void RemoveBackEntryUntil(string page, string fallbackPage) { }
        }
    }
}

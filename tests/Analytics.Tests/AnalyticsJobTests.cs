using Xunit;

namespace Analytics.Tests
{
    /// <summary>
    /// The accessories app's analytics job: an event logged through 002's proxy, as 010's
    /// DeviceHubAnalytics logs it, is batched and uploaded to the collector.
    /// </summary>
    [Collection("analytics")]
    public class AnalyticsJobTests
    {
        [Fact]
        public void EventLoggedThroughTheProxyReachesTheCollector()
        {
            string page = Backend.NewName("EnterPage");

            Backend.Accessories.LogUserActivity("Devices", page);

            Assert.NotNull(Backend.ReceivedEvent("Devices", page));
        }
    }
}

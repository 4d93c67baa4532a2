using Nokia.Service.Analytics;
using Xunit;

namespace Analytics.Tests
{
    /// <summary>
    /// The phone music app's analytics job: 039's engine over 022, uploading to the collector.
    /// </summary>
    [Collection("analytics")]
    public class InAppAnalyticsJobTests
    {
        private static IAnalyticsEngine LaunchedEngine()
        {
            Backend.App.MinimumBundleSize = 1;
            return Backend.Engine;
        }

        private static AnalyticsLogEvent Event(string name)
        {
            return new AnalyticsLogEvent { ViewName = "Home", EventName = name, LogLevel = LogLevel.Secondary, Type = EventTypes.ActivityEvent };
        }

        [Fact]
        public void LoggedEventIsBatchedAndUploadedToTheCollector()
        {
            Backend.SetConsent(true);
            IAnalyticsEngine engine = LaunchedEngine();
            string play = Backend.NewName("Play");

            engine.LogEvent(Event(play));

            Assert.True(Backend.Received(play));
        }

        [Fact]
        public void ConsentOffSendsNothing()
        {
            IAnalyticsEngine engine = LaunchedEngine();
            Backend.SetConsent(false);
            string secret = Backend.NewName("Secret");
            try
            {
                Assert.False(engine.LoggingEnabled);
                engine.LogEvent(Event(secret));

                Assert.False(Backend.Received(secret, 4));
            }
            finally
            {
                Backend.SetConsent(true);
            }
        }

    }
}

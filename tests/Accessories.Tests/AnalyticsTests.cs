using System;
using System.Linq;
using AnalyticsCollector;
using Xunit;

namespace Accessories.Tests
{
    /// <summary>
    /// The app's usage analytics (010 DeviceHubAnalytics) go through the analytics library (002) to the collector
    /// stand-in (stubs/AnalyticsCollector) that DEVICEHUB_ANALYTICS_URI names.
    /// The app sends once, when the library's handle is constructed; whether its first report is queued by then varies
    /// from run to run (then that run sends nothing), so the test allows up to five runs, and runs after the others, alone.
    /// </summary>
    [Collection("analytics alone")]
    public class AnalyticsTests
    {
        [Fact]
        public void TheAppAsksTheConfigurationServiceAndUploadsItsReport()
        {
            using (var collector = new CollectorServer().Start())
            {
                for (int attempt = 0; attempt < 5 && collector.UploadCount == 0; attempt++)
                {
                    using (var run = new LauncherRun())
                    {
                        run.Environment["DEVICEHUB_ANALYTICS_URI"] = collector.BaseUri.ToString();
                        run.OpenHeadset();
                        run.Do("back");
                        try
                        {
                            run.WaitUntil(() => collector.UploadCount > 0, 6);
                        }
                        catch (TimeoutException)
                        {
                        }
                    }
                }
                Assert.True(collector.ConfigurationRequests >= 1, "no configuration request");
                Assert.True(collector.UploadCount >= 1, "nothing uploaded");
                Assert.True(collector.EventCount >= 1, "no events");
            }
        }
    }

    [CollectionDefinition("analytics alone", DisableParallelization = true)]
    public class AnalyticsAloneCollection
    {
    }
}

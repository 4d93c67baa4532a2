using System.Linq;
using Stubs.AppHighlights;
using Xunit;

namespace Accessories.Tests
{
    /// <summary>
    /// The companion app for an accessory, from the app-highlights stand-in (collections/*.xml) through the
    /// app's AHBEDownloader, ApplicationManager and the details page's apps pivot, to the store's detail task.
    /// </summary>
    public class CompanionAppTests
    {
        [Fact]
        public void TheHeadsetsCompanionAppIsListedAndOpensInTheStore()
        {
            using (var server = new AppHighlightsServer(LauncherRun.FreeTcpPort()))
            using (var run = new LauncherRun())
            {
                server.Start();
                run.Environment["DEVICEHUB_APPHIGHLIGHTS_URI"] = server.AdapterUri;
                run.OpenHeadset();
                run.Do("pick DetailsPivot 2");
                string apps = run.ShowUntil("Headset Companion");
                Assert.Contains("ListBox CompatibleAppsList", apps);
                run.Do("tap Headset Companion");
                run.WaitUntil(() => run.Output.Contains("[launched] MarketplaceDetailTask ContentIdentifier=6a3f2d11-0c7b-4e5e-9a11-000000000301"));
                // The master collection, then the headset's collection named in it.
                Assert.Contains(server.Received, line => line.Contains("collection-id=1120558"));
                Assert.Contains(server.Received, line => line.Contains("collection-id=2001"));
            }
        }

        [Fact]
        public void WithoutTheServerTheAppsPivotSaysSoAndListsNothing()
        {
            using (var run = new LauncherRun())
            {
                run.Environment["DEVICEHUB_APPHIGHLIGHTS_URI"] = "http://127.0.0.1:" + LauncherRun.FreeTcpPort() + "/highlights-adapter-1.0/1/";
                run.OpenHeadset();
                run.Do("pick DetailsPivot 2");
                string apps = run.ShowUntil("Check your Internet connection.");
                Assert.DoesNotContain("CompatibleAppsList", apps);
            }
        }

        [Fact]
        public void TheDownloadedAppsAreKeptForTheNextRun()
        {
            using (var run = new LauncherRun())
            {
                using (var server = new AppHighlightsServer(LauncherRun.FreeTcpPort()))
                {
                    server.Start();
                    run.Environment["DEVICEHUB_APPHIGHLIGHTS_URI"] = server.AdapterUri;
                    run.OpenHeadset();
                    run.Do("pick DetailsPivot 2");
                    run.ShowUntil("Headset Companion");
                    run.Quit();
                }
                // With the server gone, the next run lists the app from what the first one stored.
                run.Do("pick MainPagePivot 0");
                run.Until(o => LauncherRun.MyDevices(o).Contains("Stereo Headset"));
                run.Do("tap Stereo Headset");
                run.ShowPage("DeviceDetailsPage");
                run.Do("pick DetailsPivot 2");
                Assert.DoesNotContain("Check your Internet connection.", run.ShowUntil("Headset Companion"));
            }
        }
    }
}

using System.Linq;
using Stubs.AppHighlights;
using Xunit;

namespace Accessories.Tests
{
    /// <summary>
    /// Job 6: the companion app for an accessory, from the app-highlights stand-in (collections/*.xml) through the
    /// app's AHBEDownloader, ApplicationManager and the details page's apps pivot, to the store's detail task.
    /// </summary>
    public class CompanionAppTests
    {
        private const string OpenHeadsetApps =
            "wait 3\n" + LauncherRun.AcceptFirstUse + "pick MainPagePivot 0\ntap Stereo Headset\nwait 3\npick DetailsPivot 2\n";

        [Fact]
        public void TheHeadsetsCompanionAppIsListedAndOpensInTheStore()
        {
            using (var server = new AppHighlightsServer(48795))
            using (var run = new LauncherRun())
            {
                server.Start();
                run.Environment["DEVICEHUB_APPHIGHLIGHTS_URI"] = server.AdapterUri;
                string output = run.Run(OpenHeadsetApps + "show\ntap Headset Companion\nwait 1");

                Assert.Contains("ListBox CompatibleAppsList", output);
                Assert.Contains("Headset Companion", output);
                Assert.Contains("[launched] MarketplaceDetailTask ContentIdentifier=6a3f2d11-0c7b-4e5e-9a11-000000000301", output);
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
                run.Environment["DEVICEHUB_APPHIGHLIGHTS_URI"] = "http://127.0.0.1:48796/highlights-adapter-1.0/1/";
                string output = run.Run(OpenHeadsetApps + "show");

                Assert.Contains("Check your Internet connection.", output);
                Assert.DoesNotContain("CompatibleAppsList", output);
            }
        }
    }
}

using System.Linq;
using Xunit;

namespace Accessories.Tests
{
    /// <summary>
    /// Job 7: where an accessory was last seen. With location on (first-time use), the accessories service notes the phone's
    /// position when the headset goes away (registry LastFoundAt); the app's LastSeenInfoUpdater picks it up, ReverseGeocoder
    /// names the place (stubs/ReverseGeocoding/places.json) and the link opens the map.
    /// </summary>
    public class LastSeenTests
    {
        private const string DisconnectHeadset =
            LauncherRun.AcceptFirstUse + "pick MainPagePivot 0\ntap Stereo Headset\nwait 3\nmenu 1\nwait 6\nshow\n";

        [Fact]
        public void ADisconnectedHeadsetShowsWhereItWasLastSeenAndOpensTheMap()
        {
            using (var run = new LauncherRun())
            {
                run.Environment["WINRT_LOCATION"] = "60.1676,24.9524";
                string output = run.Run(DisconnectHeadset + "tap LastSeenText\nwait 1");

                Assert.Contains(run.Received, line => line.StartsWith("last-found 00:1A:7D:DA:71:13 lat=60.1676###long=24.9524###time="));
                Assert.Contains("TextBlock LastSeenHeader: \"Last seen\"", output);
                Assert.Contains("near Harbour", output);
                Assert.Contains("[launcher] bingmaps:?collection=point.60.1676_24.9524_Stereo%20Headset", run.ErrorOutput);
            }
        }

        [Fact]
        public void FarFromAnyKnownPlaceTheTimeIsShownWithoutAPlace()
        {
            using (var run = new LauncherRun())
            {
                run.Environment["WINRT_LOCATION"] = "10.0,10.0";
                string output = run.Run(DisconnectHeadset);

                Assert.Contains("TextBlock LastSeenHeader: \"Last seen\"", output);
                Assert.DoesNotContain(" near ", output);
            }
        }
    }
}

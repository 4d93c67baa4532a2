using System.Linq;
using Xunit;

namespace Accessories.Tests
{
    /// <summary>
    /// Where an accessory was last seen. With location on (first-time use), the accessories service notes the phone's
    /// position when the headset goes away (registry LastFoundAt); the app's LastSeenInfoUpdater picks it up, ReverseGeocoder
    /// names the place (stubs/ReverseGeocoding/places.json) and the link opens the map.
    /// </summary>
    public class LastSeenTests
    {
        [Fact]
        public void ADisconnectedHeadsetShowsWhereItWasLastSeenAndOpensTheMap()
        {
            using (var run = new LauncherRun())
            {
                run.Environment["WINRT_LOCATION"] = "60.1676,24.9524";
                run.OpenHeadset();
                run.Do("menu 1");
                run.ReceivedUntil(line => line.StartsWith("last-found 00:1A:7D:DA:71:13 lat=60.1676###long=24.9524###time="));
                string details = run.ShowUntil("near Harbour");
                Assert.Contains("TextBlock LastSeenHeader: \"Last seen\"", details);
                run.Do("tap LastSeenText");
                run.WaitUntil(() => run.ErrorOutput.Contains("[launcher] bingmaps:?collection=point.60.1676_24.9524_Stereo%20Headset"));
            }
        }

        [Fact]
        public void FarFromAnyKnownPlaceTheTimeIsShownWithoutAPlace()
        {
            using (var run = new LauncherRun())
            {
                run.Environment["WINRT_LOCATION"] = "10.0,10.0";
                run.OpenHeadset();
                run.Do("menu 1");
                run.ShowUntil("TextBlock LastSeenHeader: \"Last seen\"");
                // The place, had one been found, would be there by now.
                string details = run.Do("wait 1\nshow");
                Assert.Contains("RichTextBox LastSeenText: \"", details);
                Assert.DoesNotContain(" near ", details);
            }
        }
    }
}

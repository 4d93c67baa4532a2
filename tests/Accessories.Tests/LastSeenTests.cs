using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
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

        [Fact]
        public void AMalformedLastFoundAtOfOneAccessoryLeavesTheOthersWhereTheyWereLastSeen()
        {
            using (var run = new LauncherRun())
            {
                PlateOutOfRange(run, "lat=60.1710###long=24.9410");
                run.MainPage();
                run.Until(o => LauncherRun.MyDevices(o).Contains("Wireless Charging Plate | not connected | 3 days ago near Harbour"));
            }
        }

        [Fact]
        public void AnOutOfRangePlatesPageShowsItNotConnected()
        {
            using (var run = new LauncherRun())
            {
                PlateOutOfRange(run, null);
                run.MainPage();
                run.Do("tap Wireless Charging Plate");
                run.ShowUntil("TextBlock ConnectionStatus: \"not connected\"");
                Assert.DoesNotContain("error:", run.Do("tap LastSeenStackPanel"));
            }
        }

        /// <summary>The README's accessories with the charging plate out of range, last seen near Harbour on 13 December,
        /// and the headset's LastFoundAt replaced unless <paramref name="headsetLastFoundAt"/> is null.</summary>
        private static void PlateOutOfRange(LauncherRun run, string headsetLastFoundAt)
        {
            string folder = Path.GetDirectoryName(run.Environment["DEVICEHUB_ACCESSORIES_LOG"]);
            var list = JsonNode.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(global::Tests.Shared.LauncherFiles.Find("Accessories")), "accessories.json"))).AsArray();
            if (headsetLastFoundAt != null) list[0]["Registry"]["LastFoundAt"] = headsetLastFoundAt;
            list[1]["Connected"] = false;
            list[1]["InRange"] = false;
            list[1]["Registry"]["IsConnected"] = "0";
            list[1]["Registry"]["LastFoundAt"] = "lat=60.1676###long=24.9524###time=13/12/2026 18:00:00";
            File.WriteAllText(Path.Combine(folder, "plate-away.json"), list.ToJsonString());
            run.Environment["DEVICEHUB_ACCESSORIES"] = Path.Combine(folder, "plate-away.json");
        }
    }
}

using System.Linq;
using Xunit;

namespace Accessories.Tests
{
    /// <summary>
    /// The background notifier for the charging plate (003 MyrskyNotifier, run by MyrskyNotificationTask with the
    /// phone's event as the trigger details), seen in the GATT writes the plate received.
    /// </summary>
    public class BackgroundNotifierTests
    {
        private const string Plate = "gatt-write 00:1A:7D:DA:71:20 ";
        private const string BatteryLow = "99003304-0000-1000-8000-0002ee000001";
        private const string DoubleBlink = "99003305-0000-1000-8000-0002ee000001";

        [Fact]
        public void AnAppNotificationBlinksThePlateOnlyForTheAppsChosenForIt()
        {
            using (var run = new LauncherRun())
            {
                AppJobsTests.OpenPlate(run);
                run.Do("tap AppNotificationToggle");
                run.ReceivedUntil(l => l.StartsWith("registry 00:1A:7D:DA:71:20 NotificationApps=") && l.Contains("{5B04B775-356B-4AA0-AAF8-6491FFEA5612}"));
                run.Do("task MyrskyNotificationTask app-notification {00000000-0000-0000-0000-000000000000}\n" +
                       "task MyrskyNotificationTask app-notification {5B04B775-356B-4AA0-AAF8-6491FFEA5612}");
                run.ReceivedUntil(l => l.Contains(DoubleBlink));
                run.Do("wait 0.3");
                Assert.Equal(new[] { Plate + DoubleBlink + " 01" }, run.Received.Where(l => l.Contains(DoubleBlink)).ToArray());
            }
        }

        [Fact]
        public void LowPhoneBatteryLightsTheBatteryIndicationUntilTheBatteryIsOk()
        {
            using (var run = new LauncherRun())
            {
                run.Do(LauncherRun.AcceptFirstUse + "task MyrskyNotificationTask battery-low\ntask MyrskyNotificationTask battery-ok");
                run.ReceivedUntil(l => l == Plate + BatteryLow + " 00");
                Assert.Equal(new[] { Plate + BatteryLow + " 01", Plate + BatteryLow + " 00" }, run.Received.Where(l => l.Contains(BatteryLow)).ToArray());
            }
        }
    }
}

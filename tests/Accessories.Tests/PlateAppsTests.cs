using Xunit;

namespace Accessories.Tests
{
    /// <summary>
    /// Which apps notify: the charging plate's app slots (ApplicationNotificationList) and the picker that lists the
    /// phone's notification apps for a slot (NotificationPickerControl, NotificationPickerViewModel); the choice is kept in the
    /// plate's registry value NotificationApps ("slot:appId" entries).
    /// </summary>
    public class PlateAppsTests
    {
        private const string Calendar = "{5B04B775-356B-4AA0-AAF8-6491FFEA5613}";
        private const string Mail = "{5B04B775-356B-4AA0-AAF8-6491FFEA5612}";
        private const string Messaging = "{5B04B775-356B-4AA0-AAF8-6491FFEA5611}";
        private const string Social = "{5B04B775-356B-4AA0-AAF8-6491FFEA5615}";

        [Fact]
        public void ASlotsPickerListsTheAppsNotInOtherSlotsAndTheChosenOneTakesTheSlot()
        {
            using (var run = new LauncherRun())
            {
                AppJobsTests.OpenPlate(run);
                run.Do("tap AppNotificationToggle");
                // First turned on: the phone's first three notification apps (by name) fill the slots.
                run.ReceivedUntil(l => l == "registry " + AppJobsTests.Plate + " NotificationApps=0:" + Calendar + ";1:" + Mail + ";2:" + Messaging);
                run.Do("pick ItemsControl 0");
                string picker = run.ShowUntil("[1] Social");
                Assert.Contains("[0] Calendar", picker);
                Assert.Contains("[2] Weather", picker);
                Assert.DoesNotContain("[3]", picker.Substring(picker.IndexOf("NotificationPicker"), picker.IndexOf("OverviewItem") - picker.IndexOf("NotificationPicker")));
                run.Do("tap Social");
                run.ReceivedUntil(l => l == "registry " + AppJobsTests.Plate + " NotificationApps=0:" + Social + ";1:" + Mail + ";2:" + Messaging);
                // The slots show the chosen apps by name.
                Assert.Contains("[2] Messaging", run.ShowUntil("[0] Social"));
            }
        }
    }
}

using Xunit;

namespace Accessories.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstRunShowsFirstTimeUseThenMainPageWithTheAccessories()
        {
            using (var run = new LauncherRun())
            {
                Assert.Contains("page: Nokia.DeviceHub.Views.FTUPage", run.Do("show"));
                run.Do(LauncherRun.AcceptFirstUse + "pick MainPagePivot 0");
                string main = run.ShowUntil("Portable Speaker");
                Assert.StartsWith("page: Nokia.DeviceHub.Views.MainPage", LauncherRun.LastPage(main));
                Assert.Contains("ListBox myDevicesList", main);
                Assert.Contains("Stereo Headset", LauncherRun.MyDevices(main));
                Assert.Contains("Portable Speaker", LauncherRun.Nearby(main));
            }
        }
    }
}

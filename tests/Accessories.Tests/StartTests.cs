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
                string output = run.Run("show\n" + LauncherRun.AcceptFirstUse + "pick MainPagePivot 0\nshow");
                int main = output.IndexOf("page: Nokia.DeviceHub.Views.MainPage");
                Assert.True(output.IndexOf("page: Nokia.DeviceHub.Views.FTUPage") >= 0, output);
                Assert.True(main > output.IndexOf("page: Nokia.DeviceHub.Views.FTUPage"), output);
                string mainPage = output.Substring(main);
                Assert.Contains("ListBox myDevicesList", mainPage);
                Assert.Contains("Stereo Headset", mainPage);
                Assert.Contains("Portable Speaker", mainPage);
            }
        }
    }
}

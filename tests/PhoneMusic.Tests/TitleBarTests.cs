using Xunit;

namespace PhoneMusic.Tests
{
    /// <summary>The frame's title bar (its style in App.xaml).</summary>
    public class TitleBarTests
    {
        [Fact]
        public void TheTitleBarsNowPlayingButtonOpensThePlayerAndItsHomeButtonGoesHome()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run(LauncherRun.PassFirstUse +
                    "tap MyMusicButton\nuntil 60 page: Nokia.Media.MusicClient.Pages.MyMusic.MyMusic\nshow\ntap TrackProgressButton\n" +
                    "until 60 page: Nokia.Media.MusicClient.Pages.Player\nshow\nback\nuntil 60 page: Nokia.Media.MusicClient.Pages.MyMusic.MyMusic\n" +
                    "tap HomeButton\nuntil 60 page: Nokia.Media.MusicClient.Pages.MainPage\nshow");

                Assert.DoesNotContain("[unhandled]", output + phone.ErrorOutput);
                Assert.Contains("TextBlock TitleTextBlock: \"my music\"", output);
                Assert.Contains("page: Nokia.Media.MusicClient.Pages.Player (/Pages/Player/Player.xaml)", output);
                string home = LauncherRun.LastShow(output);
                Assert.Contains("page: Nokia.Media.MusicClient.Pages.MainPage (/Pages/Main/MainPage.xaml)", home);
                // The page stands once, in the template's ContentPresenter.
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(home, "MainPage PageRoot"));
            }
        }
    }
}

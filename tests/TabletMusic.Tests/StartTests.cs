using Xunit;

namespace TabletMusic.Tests
{
    /// <summary>The README start command, first run and a later run.</summary>
    public class StartTests
    {
        private const string FtuPage = "page: Nokia.Entertainment.Music.Client.Views.Startup.FtuView";
        private const string MainPage = "page: Nokia.Entertainment.Music.Client.Views.MainPage";

        [Fact]
        public void FirstRunShowsFirstTimeUseThenMainPageWithMixesFromTheMusicService()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run("until 60 AgreeButton\nshow\n" + LauncherRun.PassFirstUse + "show");
                Assert.True(output.IndexOf(FtuPage) >= 0, output);
                Assert.Contains("Button AgreeButton", output);

                string main = LauncherRun.LastShow(output);
                Assert.Contains(MainPage, main);
                Assert.Contains("HubSection PlayerHubSection", main);
                Assert.Contains("HubSection RecentMixesHubSection", main);
                Assert.Contains("HubSection FeaturedMixesHubSection", main);
                Assert.Contains("HubSection MyMusicHubSection", main);
                Assert.Contains("HubSection OfflineHubSection", main);
                // The featured mixes are the music-service stand-in's (catalogue.json).
                Assert.Contains("Late Night Jazz", main);
                Assert.Contains("Electro Pop", main);
                // Unread inbox count of a new user.
                Assert.Contains("Button InboxButton: \"0\"", main);
                Assert.DoesNotContain("|ERROR|", run.DebugLog);
            }
        }

        [Fact]
        public void LaterRunGoesStraightToTheMainPage()
        {
            using (var run = new LauncherRun())
            {
                run.Run(LauncherRun.PassFirstUse);
                string output = run.Run("until 60 Late Night Jazz\nshow");
                Assert.DoesNotContain(FtuPage, output);
                Assert.Contains(MainPage, output);
            }
        }
    }
}

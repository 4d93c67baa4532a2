using Xunit;

namespace PhoneMusic.Tests
{
    /// <summary>Job 7 (browse the store), job 8 (search), job 10 (buying as an unpaid user).</summary>
    public class StoreTests
    {
        [Fact]
        public void TheStoreShowsChartsAndGenresAndAnAlbumsTracksWithPrices()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run(LauncherRun.PassFirstUse +
                    "tap StoreButton\nwait 1\npick StorePivot 1\nwait 1\npick StorePivot 3\nwait 1\nshow\ntap Lanterns at Dusk\nwait 2\nshow");

                string store = LauncherRun.After(output, "show");
                Assert.Contains("[0] Dusk Road", store);
                Assert.Contains("[2] Jazz", store);
                string album = LauncherRun.LastShow(output);
                Assert.Contains("productId=p200", album);
                Assert.Contains("TextBlock ProductArtist: \"The Paper Lanterns\"", album);
                Assert.Contains("Last Light | Buy £0.99", album);
            }
        }

        [Fact]
        public void SearchSuggestsFindsAndRemembersTermsAndSaysWhenNothingMatches()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run(LauncherRun.PassFirstUse +
                    "type SearchBox lantern\nwait 1\nshow\nenter SearchBox\nwait 3\nshow\nback\n" +
                    "type SearchBox zzqx\nenter SearchBox\nwait 3\nshow\nback\nshow");

                Assert.Contains("KeyInvokableAutoCompleteBox SearchBox: \"lantern\"", LauncherRun.After(output, "show"));
                Assert.Contains("[0] Lanterns at Dusk", LauncherRun.After(output, "show"));
                int results = output.IndexOf("SearchResults.xaml?searchText=lantern");
                Assert.True(results > 0, output);
                Assert.Contains("[1] The Paper Lanterns", output.Substring(results));
                int none = output.IndexOf("SearchResults.xaml?searchText=zzqx");
                Assert.True(none > 0, output);
                Assert.Contains("TextBlock NoMusicResultsText: \"no results\"", output.Substring(none));
                string home = LauncherRun.LastShow(output);
                Assert.Contains("[0] zzqx", home);
                Assert.Contains("[1] lantern", home);
            }
        }

        [Fact]
        public void BuyingATrackAsAnUnpaidUserGoesToCardPaymentAndCancellingBuysNothing()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run(LauncherRun.PassFirstUse +
                    "tap StoreButton\nwait 1\ntap Lanterns at Dusk\nwait 2\ntap Buy £0.99\nwait 3\nshow\nback\nwait 2\nshow\n" +
                    "back\nback\ntap DownloadsButton\nwait 1\nshow");

                // The music service answers the acquisition with "payment required": the card payment of the payment
                // service opens (no stored card: the card form).
                Assert.Contains("page: Nokia.OPE.OpeUI.Views.AddCardView", LauncherRun.After(output, "show"));
                int back = output.IndexOf("> back");
                Assert.Contains("Dusk Road | Waiting | Buy £0.99", output.Substring(back));
                string downloads = LauncherRun.LastShow(output);
                Assert.Contains("ListBox DownloadsList\n", downloads);
                Assert.Contains("items: 0", downloads);
            }
        }
    }
}

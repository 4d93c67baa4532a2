using System;
using Microsoft.Phone.BackgroundTransfer;
using Nokia.Media.MusicClient.Models.DownloadWorkflow;
using Nokia.Utilities.Phone.BackgroundTransfer;
using Xunit;

namespace PhoneMusic.Tests
{
    /// <summary>Browsing the store (charts, genres, an album with its prices), search, buying as an unpaid user.</summary>
    public class StoreTests
    {
        [Fact]
        public void TheStoreShowsChartsAndGenresAndAnAlbumsTracksWithPrices()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run(LauncherRun.PassFirstUse +
                    "tap StoreButton\nuntil 60 ] Lanterns at Dusk\npick StorePivot 1\nuntil 60 [0] Dusk Road\npick StorePivot 3\nuntil 60 [2] Jazz\nshow\n" +
                    "tap Jazz\nuntil 60 [1] Elbe Walk\npick GenreDrilldownPivot 1\nuntil 60 [0] Harbour Lights\nshow\nback\n" +
                    "tap Lanterns at Dusk\nuntil 60 Last Light | Buy\nuntil 60 ProductPrice: \"£\nshow");

                string store = LauncherRun.After(output, "show");
                Assert.Contains("[0] Dusk Road", store);
                Assert.Contains("[2] Jazz", store);
                // A genre's page lists the genre's top songs and top albums, and only the genre's.
                int genreAt = output.IndexOf("page: Nokia.Media.MusicClient.Pages.Store.StoreGenreDrilldownMain");
                Assert.True(genreAt > 0, output);
                string genre = output.Substring(genreAt, output.IndexOf("> back", genreAt) - genreAt);
                Assert.Contains("Pivot GenreDrilldownPivot: \"Jazz\"", genre);
                Assert.Contains("[0] Fog Horn Blues", genre);
                Assert.Contains("[1] Elbe Walk", genre);
                Assert.Contains("[0] Harbour Lights", genre);
                Assert.DoesNotContain("Dusk Road", genre);
                string album = LauncherRun.LastShow(output);
                Assert.Contains("productId=p200", album);
                Assert.Contains("TextBlock ProductArtist: \"The Paper Lanterns\"", album);
                // The album's price as the service gives it, in the store's currency format.
                Assert.Contains("TextBlock ProductPrice: \"£7.99\"", album);
                Assert.Contains("Last Light | Buy £0.99", album);
            }
        }

        [Fact]
        public void SearchSuggestsFindsAndRemembersTermsAndSaysWhenNothingMatches()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run(LauncherRun.PassFirstUse +
                    "type SearchBox lantern\nuntil 60 [0] Lanterns at Dusk\nshow\nenter SearchBox\nuntil 60 [1] The Paper Lanterns\nshow\nback\n" +
                    "type SearchBox zzqx\nenter SearchBox\nuntil 60 no results\nshow\nback\nuntil 60 [1] lantern\nshow");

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
                // The last "wait 1" gives the download manager time to list a purchase: it checks that none is listed.
                string output = phone.Run(LauncherRun.PassFirstUse +
                    "tap StoreButton\nuntil 60 ] Lanterns at Dusk\ntap Lanterns at Dusk\nuntil 60 Dusk Road | Buy\ntap Buy £0.99\nuntil 60 CardNumberTextBox\nshow\n" +
                    "back\nuntil 60 Dusk Road | Buy £0.99\nshow\nback\nback\ntap DownloadsButton\nwait 1\nshow");

                // The music service answers the acquisition with "payment required": the card payment of the payment
                // service opens (no stored card: the card form).
                Assert.Contains("page: Nokia.OPE.OpeUI.Views.AddCardView", LauncherRun.After(output, "show"));
                int back = output.IndexOf("> back");
                // Back on the album, the track is offered for sale again.
                Assert.Contains("Dusk Road | Buy £0.99", LauncherRun.After(output.Substring(back), "show"));
                string downloads = LauncherRun.LastShow(output);
                Assert.Contains("ListBox DownloadsList\n", downloads);
                Assert.Contains("items: 0", downloads);
            }
        }

        // A download of several parts (a mix kept offline) whose part completes without its file (or with an HTML error
        // page in its place): the part that failed decides whether the rest go on, not the part that was current before.
        [Fact]
        public void APartThatCompletesWithoutItsFileIsJudgedByItsOwnFatality()
        {
            var mayFail = new DownloadElement { EntityId = "t1", FailIsFatal = false };
            var mustNotFail = new DownloadElement { EntityId = "t2" };
            var download = new DownloadParent { EntityId = "m-" + Guid.NewGuid().ToString("N"), IsMultiPartDownload = true, FileType = "mp3" };
            download.SetUrls(new[] { mayFail, mustNotFail, new DownloadElement { EntityId = "t3" } });

            download.Subscribe(new CompletedTransfer("r1"), mayFail);
            Assert.Equal(DownloadState.DownloadFinishedButDownloadElementsRemainWithError, download.DownloadState);
            download.Subscribe(new CompletedTransfer("r2"), mustNotFail);
            Assert.Equal(DownloadState.DownloadHttpError, download.DownloadState);
        }

        // A background transfer that has completed (the phone's service reports it so when the element subscribes).
        private sealed class CompletedTransfer : IBackgroundTransferRequest
        {
            public CompletedTransfer(string id) { RequestId = id; }
            public event BackgroundTransferRequestDelegate TransferProgressChanged { add { } remove { } }
            public event BackgroundTransferRequestDelegate TransferStatusChanged { add { } remove { } }
            public long BytesReceived => 100;
            public Uri DownloadLocation => null;
            public string RequestId { get; }
            public Uri RequestUri => null;
            public int StatusCode => 200;
            public string Tag => null;
            public long TotalBytesToReceive => 100;
            public Exception TransferError => null;
            public TransferStatus TransferStatus => TransferStatus.Completed;
            public void Dispose() { }
        }
    }
}

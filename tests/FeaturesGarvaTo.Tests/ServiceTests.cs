using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarvaTo.Features;
using GarvaTo.Features.Account;
using GarvaTo.Features.Account.Authentication;
using GarvaTo.Features.Analytics;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Database;
using GarvaTo.Features.Download;
using GarvaTo.Features.Library;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.UserHistory;
using GarvaTo.Features.UserHistory.Schema;
using Nokia.Music;
using Nokia.Music.Private.Analytics;
using Nokia.Music.Private.Types.Playlists;
using Nokia.Music.Private.Types.PrivatePartials;
using Nokia.Music.Types;
using SQLite.Net.Platform.XamarinAndroid;
using Tests.Shared;
using Xunit;

namespace FeaturesGarvaTo.Tests
{
    /// <summary>
    /// The feature layer's jobs that go to the music service, against the stand-in.
    /// </summary>
    [Collection("service")]
    public sealed class ServiceTests : IDisposable
    {
        private readonly ServiceFixture _service;
        private readonly TestHost _host = new TestHost();

        public ServiceTests(ServiceFixture service)
        {
            _service = service;
        }

        public void Dispose()
        {
            _host.Dispose();
        }

        [Fact]
        public async Task UserHistoryWaitsInTheQueueUntilAPrimaryEventSendsItInBatches()
        {
            var client = await _service.AnonymousClientAsync();
            var batcher = new AnalyticsBatcher(client, _host, _host, null, secondaryCacheLimit: 10, maxBatchSize: 2);

            // The feature layer's ordinary events (Normal, Default) wait in the queue.
            foreach (var priority in new[] { EventPriority.Normal, EventPriority.Default, EventPriority.Normal })
            {
                await batcher.AddAsync(new UserEvent { Action = UserEventAction.Play, Target = UserEventTarget.Track, Product = Product.FromRadioMetadata("t300"), DeviceId = "device-1", Priority = priority });
            }

            Assert.Empty((await client.GetUserPlayHistoryAsync()).Result);

            await batcher.AddAsync(new UserEvent { Action = UserEventAction.AppStart, DeviceId = "device-1", Priority = EventPriority.Primary });
            var history = await client.GetUserPlayHistoryAsync(itemsPerPage: 20);
            Assert.Equal(4, history.Result.Count);
            Assert.Equal(3, history.Result.Count(e => e.Action == UserEventAction.Play));
        }

        [Fact]
        public async Task PlaylistsMadeOnTheDeviceReachTheServiceAndServiceChangesComeBack()
        {
            var client = await _service.AnonymousClientAsync();
            var library = new LibraryDataContext(new LibraryDatabaseInitializer(_host, new SQLitePlatformAndroid(), _host));
            var synchronizer = new PlaylistSynchronizer(library, client, new AnonymousAccount(), new NullTileGeneratorFactory(), _host);

            // As the playlister creates one offline: a temporary id and a pending create.
            var local = new Playlist { Id = PlaylistSynchronizer.TemporaryIdPrefix + "1", Name = "Road trip", PendingCreateSync = true, LastModified = DateTime.UtcNow };
            library.SavePlaylist(local, new IPlaylistSong[] { PlaylistSong.FromProduct(Track("t300", "Dusk Road")) });
            bool? changed = null;
            synchronizer.PlaylistsSynchronised += c => changed = c;

            await synchronizer.Synchronise(null);

            Assert.True(changed);
            var remote = Assert.Single((await client.GetUserPlaylistsAsync()).Result);
            Assert.Equal("Road trip", remote.Name);
            Assert.Equal("t300", Assert.Single(remote.Tracks).Id);
            var synced = Assert.Single(library.FetchPlaylists());
            Assert.Equal(remote.Id, synced.Id);
            Assert.False(synced.PendingCreateSync);

            // A playlist made elsewhere (another device) is brought down on the next run.
            await client.SaveUserPlaylistAsync(new UserPlaylist { Name = "From the web", Tracks = { new Product { Id = "t301" } } });
            await synchronizer.Synchronise(null);
            var fromWeb = library.FetchPlaylists().Single(p => p.Name == "From the web");
            Assert.Equal("t301", Assert.Single(library.FetchPlaylistItems(fromWeb.DatabaseId)).Id);
        }

        [Fact]
        public async Task SongsWhoseLinkRequestFailedAreAskedForAgain()
        {
            // The service gives links to subscribers only, so the anonymous listener's request fails.
            var client = await _service.AnonymousClientAsync();
            var manager = new MediaManager(client, _host, null, _host);
            var song = Song.FromProduct(new Product { Id = "t300", Name = "Dusk Road", Category = Category.Track });
            int linkRequests = 0;
            Action<string> answered = line =>
            {
                if (line.Contains("/medialinks/"))
                {
                    Interlocked.Increment(ref linkRequests);
                }
            };
            _service.Host.RequestAnswered += answered;
            try
            {
                var first = await manager.Download("t300", song);
                var second = await manager.Download("t300", song);

                Assert.False(first.Succeeded);
                // Saving again asks the service again; it is not taken for a song already on its way.
                Assert.False(second.Duplicates);
                Assert.False(second.Succeeded);
                Assert.Equal(2, linkRequests);
            }
            finally
            {
                _service.Host.RequestAnswered -= answered;
            }
        }

        [Fact]
        public void DownloadListenersHearOfAFinishedDownloadOnlyWhenItCompletes()
        {
            var handlers = new Dictionary<string, EventHandler<IDownload>>();
            var finished = 0;
            var manager = InterfaceFake<IDownloadManager>.With((name, args) => handlers[name.Replace("add_", string.Empty)] = (EventHandler<IDownload>)args[0]);
            var listener = InterfaceFake<IDownloadingListener>.With((name, args) => name == "OnDownloadFinished" ? ++finished : null);
            new Downloader(_host, manager).RegisterDownloadListener(listener);
            var download = new OfflineItemDownload(1, new Uri("http://127.0.0.1/t300"), "t300.part", "t300.mp3") { DownloadStatus = DownloadStatus.Downloading, Progress = 0.5 };

            handlers["UpdateProgressAndStatus"](manager, download);
            Assert.Equal(0, finished);

            download.DownloadStatus = DownloadStatus.Downloaded;
            handlers["DownloadComplete"](manager, download);
            Assert.Equal(1, finished);
        }

        [Fact]
        public void NavigationEventsKeepTheControlsTappedForThemWhileEarlierEventsWait()
        {
            var queued = new List<Action>();
            var sent = new List<UserEvent>();
            var collector = new NavigationAnalyticsCollector(InterfaceFake<IAnalyticsEngine>.With((name, args) => { sent.Add((UserEvent)args[0]); return null; }), new AnalyticsSettings(),
                InterfaceFake<IAuthenticationEngine>.With((name, args) => null), new NavigationCurrentPage(), InterfaceFake<IDispatcher>.With((name, args) => { queued.Add((Action)args[0]); return null; }));

            // The user taps on through two pages before the background has sent the first event.
            collector.RegisterPage(NavigationPage.About);
            collector.RegisterControl(NavigationControl.Artistlink);
            collector.RegisterPage(NavigationPage.Artistmain);
            collector.RegisterControl(NavigationControl.Createmixplay);
            collector.RegisterPage(NavigationPage.Createamix);
            queued.ForEach(action => action());

            Assert.Equal(new[] { "Artistlink", "Createmixplay" }, sent.Select(userEvent => userEvent.SourceControl));
        }

        private static Product Track(string id, string name)
        {
            var artist = new Artist { Id = "a100", Name = "The Paper Lanterns" };
            return new Product { Id = id, Name = name, Category = Category.Track, Performers = new[] { artist }, TakenFrom = new Product { Id = "p200", Name = "Lanterns at Dusk", Category = Category.Album, Performers = new[] { artist } } };
        }

        /// <summary>
        /// An account that is already signed in anonymously.
        /// </summary>
        private sealed class AnonymousAccount : IAccount
        {
            public event EventHandler TokenRefreshFailed;

            public event Action<IAccountInfo> UserAccountUpdated;

            public AccountState AccountState
            {
                get { return AccountState.Anonymous; }
            }

            public string Id
            {
                get { return "anonymous"; }
            }

            public string Territory
            {
                get { return "gb"; }
            }

            public string Language
            {
                get { return "en"; }
            }

            public OAuthToken Token
            {
                get { return null; }
            }

            public Task<AuthResult> ToStateAsync(AccountStateRequirement stateRequirement)
            {
                return Task.FromResult(new AuthResult(AuthStatus.Ok));
            }

            public Task ResetAsync()
            {
                return Task.CompletedTask;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Phone.BackgroundTransfer;
using Microsoft.Phone.Shell;
using Nokia.Utilities.Exceptions;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.BackgroundTransfer;
using Nokia.Utilities.Phone.Input;
using Nokia.Utilities.Phone.LiveTiles;
using Nokia.Utilities.Phone.Navigation;
using Nokia.Utilities.Phone.Notification;
using StandIn.WindowsPhone;
using Xunit;

namespace Libraries.Tests
{
    /// <summary>042: commands, typing, navigation addresses, message boxes, live tiles and background downloads.</summary>
    [Collection("Phone UI thread")]
    public class UtilitiesPhoneTests
    {
        private sealed class TickingDispatcher : IApplicationDispatcherService
        {
            public event EventHandler Tick;

            public void RaiseTick() => Tick?.Invoke(this, EventArgs.Empty);

            public void ThreadPoolDispatch(Action action) => throw new NotSupportedException();

            public void UiDispatch(Action action) => action();

            public Task UiDispatchAsync(Func<Task> action) => action();

            public void UiLazyDispatch(Action action) => action();
        }

        private sealed class RecordingExceptionLog : IExceptionLog
        {
            public readonly List<Exception> Logged = new List<Exception>();

            public void LogException(Exception ex, DateTime? exceptionDateTime = null) => Logged.Add(ex);
        }

        [Fact]
        public void TypedTextReachesTheActionOncePerTickAndOnlyWhenChanged()
        {
            var dispatcher = new TickingDispatcher();
            var searched = new List<string>();
            var limiter = new TextInputRateLimiter(dispatcher, searched.Add);

            limiter.Input("a");
            limiter.Input("ab");
            dispatcher.RaiseTick();
            limiter.Input("ab");
            dispatcher.RaiseTick();
            limiter.Input("abc");
            limiter.ClearInput();
            dispatcher.RaiseTick();
            limiter.Input("ab");
            dispatcher.RaiseTick();

            Assert.Equal(new[] { "ab", "ab" }, searched);
        }

        [Fact]
        public async Task CommandsPassTheirParameterConverted()
        {
            bool? flag = null;
            new DelegateCommand<bool>(b => flag = b).Execute("True");
            Assert.True(flag);

            int seen = -1;
            await new DelegateCommandAsync<int>(i => { seen = i; return Task.CompletedTask; }).ExecuteAsync(null);
            Assert.Equal(0, seen);
        }

        [Fact]
        public void NavigationAddressHasItsArgumentsEscaped()
        {
            var uri = NavigationModel.BuildUri("/Pages/Store/StoreArtistDrilldown.xaml?artistName={1}&artistId={0}", new object[] { 42, "AC/DC & Co" });

            Assert.Equal("/Pages/Store/StoreArtistDrilldown.xaml?artistName=AC%2FDC%20%26%20Co&artistId=42", uri.OriginalString);
            Assert.Equal("/Pages/Store/StoreArtistDrilldown.xaml", NavigationModel.PathOf(uri));
        }

        [Fact]
        public void MessageBoxReportsTheButtonPressed()
        {
            var box = new MessageBoxProvider("ok");
            var answers = new List<int?>();

            PhoneHost.AnswerNextMessageBox(MessageBoxResult.Cancel);
            box.BeginShow("Delete mix", "Delete this mix?", new[] { "delete", "cancel" }, 0, r => answers.Add(box.EndShow(r)));
            box.BeginShow("Saved", "The picture was saved.", null, 0, r => answers.Add(box.EndShow(r)));
            Assert.Empty(answers);
            PhoneHost.RunPendingUiWork();

            Assert.Equal(new int?[] { 1, 0 }, answers);
            Assert.Throws<ArgumentException>(() => box.BeginShow("t", "m", new[] { "a", "b", "c" }));
        }

        [Fact]
        public void DispatcherRunsUiWorkOnTheUiThreadAndLogsFailedBackgroundWork()
        {
            PhoneHost.RunPendingUiWork();
            var service = new ApplicationDispatcherService { ExceptionLog = new RecordingExceptionLog() };
            var ranOnUi = false;

            var worker = new Thread(() => service.UiDispatch(() => ranOnUi = Deployment.Current.Dispatcher.CheckAccess()));
            worker.Start();
            worker.Join();
            Assert.False(ranOnUi);
            PhoneHost.RunPendingUiWork();
            Assert.True(ranOnUi);

            service.ThreadPoolDispatch(() => throw new InvalidOperationException("background failure"));
            var log = (RecordingExceptionLog)service.ExceptionLog;
            Assert.True(SpinWait.SpinUntil(() => log.Logged.Count == 1, TimeSpan.FromSeconds(5)));
            Assert.Equal("background failure", log.Logged[0].Message);
        }

        [Fact]
        public void LiveTileIsPinnedOnceThenUpdatedAndBackgroundAgentsCannotPin()
        {
            var manager = new LiveTileManager();
            var uri = new Uri("/Pages/Player.xaml?station=" + Guid.NewGuid().ToString("N"), UriKind.Relative);

            Assert.False(new BackgroundLiveTileManager().RequestLiveTile(uri, new FlipTileData { Title = "Mix" }));
            Assert.Null(manager.FindShellTile(uri));
            Assert.True(manager.RequestLiveTile(uri, new FlipTileData { Title = "Mix" }));
            Assert.True(new BackgroundLiveTileManager().RequestLiveTile(uri, new FlipTileData { Title = "Mix 2" }));
            Assert.Single(manager.MatchTilesContaining(uri.OriginalString));

            Assert.True(manager.RemoveLiveTile(uri));
            Assert.False(manager.RemoveLiveTile(uri));
        }

        [Fact]
        public void BackgroundDownloadLandsInStorageAndIsFoundUntilRemoved()
        {
            var body = Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray();
            using var server = new LocalHttpServer(context =>
            {
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
            });
            var service = new Nokia.Utilities.Phone.BackgroundTransfer.BackgroundTransferService();
            var source = new Uri(server.BaseUri, "track.mp3");
            var destination = new Uri("/shared/transfers/" + Guid.NewGuid().ToString("N") + ".mp3", UriKind.Relative);
            var done = new ManualResetEventSlim();

            var request = service.Create(source, destination, "entity-1", false, false);
            request.TransferStatusChanged += r => { if (r.TransferStatus == TransferStatus.Completed) done.Set(); };
            Assert.True(service.Add(request).InQueue);
            Assert.Equal(RequestAddOutcomeEnum.MatchFoundInQueue, service.Add(service.Create(source, destination, "entity-1", false, false)).Outcome);
            Assert.Same(request, service.FindMatch(source, destination));

            Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
            Assert.Null(request.TransferError);
            Assert.Equal(200, request.StatusCode);
            Assert.Equal(body.Length, request.BytesReceived);
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            using (var file = store.OpenFile(destination.OriginalString, System.IO.FileMode.Open))
            {
                Assert.Equal(body.Length, file.Length);
            }

            Assert.Equal(new[] { request.RequestId }, service.PurgeTransferIdListToIncludeOnlyValid(new[] { "gone", request.RequestId }));
            service.Remove(request);
            Assert.Null(service.FindByRequestId(request.RequestId));
            Assert.Equal(RequestAddOutcomeEnum.Failed, service.Add(service.Create(source, new Uri("/elsewhere.mp3", UriKind.Relative), null, true, true)).Outcome);
        }
    }
}

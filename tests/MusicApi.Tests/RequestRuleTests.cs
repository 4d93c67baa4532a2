using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Music;
using Nokia.Music.Internal;
using Nokia.Music.Internal.Request;
using Nokia.Music.Private.Internal;
using Nokia.Music.Types;
using Xunit;

namespace MusicApi.Tests
{
    /// <summary>
    /// How requests are addressed and how answers and failures become responses.
    /// </summary>
    [Collection("service")]
    public sealed class RequestRuleTests
    {
        private readonly ServiceFixture _service;

        public RequestRuleTests(ServiceFixture service)
        {
            this._service = service;
        }

        private MusicClient Client(RecordingProxy proxy, TestClientSettings settings = null)
        {
            settings = settings ?? this._service.Settings();
            return new MusicClient(settings, new ApiRequestHandler(new ApiUriBuilderPrivate(settings), settings.UserAgent, proxy));
        }

        [Fact]
        public async Task SearchUriCarriesTokenTerritoryFiltersOrderAndPaging()
        {
            var proxy = new RecordingProxy();
            await this.Client(proxy).SearchAsync("dusk road", Category.Album | Category.Track, "rock", OrderBy.Name, SortOrder.Descend, 20, 5);

            Assert.Equal(
                this._service.Host.BaseAddress + "1.x/gb/search/?token=test-client&q=dusk%20road&category=album&category=track&genre=rock&orderby=name&sortorder=desc&startindex=20&itemsperpage=5&lang=en",
                proxy.Requests.Single().RequestUri.AbsoluteUri);
        }

        [Fact]
        public void PublicClientsSendTheirClientIdAndNeedOne()
        {
            var settings = new PublicSettings { ClientId = "abc", ApiBaseUrl = "127.0.0.1:9" };
            var uri = new MusicClient(settings).GetTrackSampleUri("t300");
            Assert.Equal("http://127.0.0.1:9/1.x/us/products/t300/sample/?client_id=abc", uri.AbsoluteUri);

            settings.ClientId = null;
            Assert.Throws<ApiCredentialsRequiredException>(() => new MusicClient(settings).GetTrackSampleUri("t300"));
        }

        [Fact]
        public async Task UserCallsNeedASignedInUser()
        {
            await Assert.ThrowsAsync<ApiCredentialsRequiredException>(() => this._service.Client().GetUserPlayHistoryAsync());
        }

        [Fact]
        public async Task PagingReportsTheServicesPage()
        {
            var response = await this._service.Client().GetTopArtistsAsync(2, 2);

            Assert.Equal(2, response.StartIndex);
            Assert.Equal(2, response.ItemsPerPage);
            Assert.Equal(6, response.TotalResults);
            Assert.Equal(new[] { "a105", "a101" }, response.Result.Select(a => a.Id));
        }

        [Fact]
        public async Task RefusedCredentialsBecomeInvalidApiCredentials()
        {
            var settings = this._service.Settings();
            settings.AuthHeaderProvider = new TestAuthProvider { Token = "forged", UserId = "6f1c1b2e-4f7d-4d52-9a3c-2b7e5c1d0a11" };

            var response = await this._service.Client(settings).GetUserPlayHistoryAsync();

            Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
            Assert.IsType<InvalidApiCredentialsException>(response.Error);
        }

        [Fact]
        public async Task SlowAnswerTimesOut()
        {
            var before = MusicClient.RequestTimeout;
            this._service.Host.ResponseDelay = TimeSpan.FromSeconds(2);
            try
            {
                MusicClient.RequestTimeout = 200;
                var response = await this._service.Client().GetGenresAsync();

                Assert.False(response.Succeeded);
                Assert.True(response.RequestTimedOut);
                Assert.Null(response.StatusCode);
            }
            finally
            {
                MusicClient.RequestTimeout = before;
                this._service.Host.ResponseDelay = TimeSpan.Zero;
            }
        }

        [Fact]
        public async Task CancelledCallReportsCancellation()
        {
            var cancelled = new CancellationTokenSource();
            cancelled.Cancel();

            var response = await this._service.Client().GetGenresAsync(cancelled.Token);

            Assert.IsType<ApiCallCancelledException>(response.Error);
            Assert.False(response.RequestTimedOut);
        }

        [Fact]
        public async Task AnswerWithoutServiceHeaderMeansLimitedNetwork()
        {
            var proxy = new RecordingProxy
            {
                Answer = () => new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("<html>sign in to the wifi</html>") }
            };

            var response = await this.Client(proxy).GetArtistAsync("a100");

            Assert.IsType<NetworkLimitedException>(response.Error);
        }

        [Fact]
        public async Task UnreachableServiceIsASendFailure()
        {
            var settings = new PublicSettings { ClientId = "abc", ApiBaseUrl = "http://127.0.0.1:1" };

            var response = await new MusicClient(settings).GetGenresAsync();

            Assert.IsType<SendFailureException>(response.Error);
            Assert.Null(response.StatusCode);
        }

        private sealed class PublicSettings : IMusicClientSettings
        {
            public string ClientId { get; set; }

            public string CountryCode
            {
                get { return "us"; }
            }

            public bool CountryCodeBasedOnRegionInfo
            {
                get { return false; }
            }

            public string Language
            {
                get { return null; }
            }

            public string ApiBaseUrl { get; set; }

            public string SecureApiBaseUrl
            {
                get { return this.ApiBaseUrl; }
            }
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using System.Net;
using System.Threading.Tasks;
using Nokia.Music.Private.Types.AnonAccount;
using Nokia.Music.Types;
using Xunit;

namespace MusicApi.Tests
{
    /// <summary>
    /// Signed-in jobs: an anonymous account's radio session and its subscription state.
    /// </summary>
    [Collection("service")]
    public sealed class AccountJobTests
    {
        private readonly ServiceFixture _service;

        public AccountJobTests(ServiceFixture service)
        {
            this._service = service;
        }

        private async Task<TestClientSettings> SignedInAsync()
        {
            var auth = new TestAuthProvider();
            var settings = this._service.Settings();
            settings.ConsumerKey = "consumer";
            settings.AuthHeaderProvider = auth;
            var token = await this._service.Client(settings).GetAnonAccountAsync(
                Scope.PlayMix | Scope.ReadUserPlayHistory,
                new AnonUserRequestParameters { DeviceId = "device-1", HardwareId = "hw" });
            Assert.True(token.Succeeded);
            Assert.Equal(Scope.PlayMix | Scope.ReadUserPlayHistory, token.Result.Scopes);
            auth.Token = token.Result.AccessToken;
            auth.UserId = token.Result.UserId.ToString();
            return settings;
        }

        [Fact]
        public async Task PlaySessionFromMixPagesThroughItsTracks()
        {
            var client = this._service.Client(await this.SignedInAsync());

            var first = await client.StartPlaySessionAsync(3, new SeedCollection(Seed.FromMixId("m501")));
            var next = await client.GetPlaySessionStateAsync(first.Result.SessionId, 3, 1);

            Assert.True(first.Succeeded);
            Assert.Equal("Late Night Jazz", first.Result.Name);
            Assert.Equal(new[] { "t311", "t312", "t300" }, first.Result.Songs.Select(s => s.Id));
            Assert.Equal(new[] { "t312", "t300", "t306" }, next.Result.Songs.Select(s => s.Id));
            Assert.NotNull(next.Result.Songs[0].StandardSource);
        }

        [Fact]
        public async Task MixGoesOnToLikeArtistsThenTheOthersUntilTheCatalogueIsPlayed()
        {
            var client = this._service.Client(await this.SignedInAsync());

            var first = await client.StartPlaySessionAsync(9, new SeedCollection(Seed.FromMixId("m503")));
            var rest = await client.GetPlaySessionStateAsync(first.Result.SessionId, 20, 9);
            var end = await client.GetPlaySessionStateAsync(first.Result.SessionId, 20, rest.Result.Songs.Count);
            var station = await client.GetRadioStationAsync("m503", 20);

            // Sunday Morning's seed artists (folk and rock, pop, jazz) have 7 tracks; the rock and pop artists' follow, then the others'.
            Assert.Equal(new[] { "t313", "t308", "t311", "t314", "t309", "t312", "t310", "t300", "t315" }, first.Result.Songs.Select(s => s.Id));
            Assert.Equal(new[] { "t301", "t302", "t303", "t304", "t305", "t306", "t307" }, rest.Result.Songs.Select(s => s.Id));
            Assert.Empty(end.Result.Songs);
            Assert.Equal(first.Result.Songs.Concat(rest.Result.Songs).Select(s => s.Id).OrderBy(i => i), station.Result.RadioTracks.Select(s => s.Id).OrderBy(i => i));
        }

        [Fact]
        public async Task SignedInUserHasNoPaidSubscription()
        {
            var client = this._service.Client(await this.SignedInAsync());

            var subscriptions = await client.GetUserSubscriptionsAsync();
            var purchase = await client.AcquireSubscriptionAsync("o800");

            Assert.True(subscriptions.Succeeded);
            Assert.Empty(subscriptions.Result.Subscriptions ?? new System.Collections.Generic.List<Nokia.Music.Private.Types.Account.Subscription>());
            Assert.Equal(HttpStatusCode.PaymentRequired, purchase.StatusCode);
            Assert.False(purchase.Succeeded);
        }

        [Fact]
        public async Task SignInCodeBecomesATokenTheClientKeeps()
        {
            var client = this._service.Client();
            var signInUri = client.GetAuthenticationUri(Scope.ReadUserPlayHistory);
            string code;
            using (var browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                var refused = await browser.PostAsync(signInUri, Form("listener@example.org", "wrong"));
                Assert.Contains("Wrong username or password", await refused.Content.ReadAsStringAsync());
                var accepted = await browser.PostAsync(signInUri, Form("listener@example.org", "open-sesame"));
                Assert.Equal(HttpStatusCode.Found, accepted.StatusCode);
                code = System.Web.HttpUtility.ParseQueryString(accepted.Headers.Location.Query)["code"];
            }

            Assert.Null(await client.GetAuthenticationTokenAsync("secret", "not-a-code"));
            var token = await client.GetAuthenticationTokenAsync("secret", code);
            var history = await client.GetUserPlayHistoryAsync();

            Assert.Equal("6f1c1b2e-4f7d-4d52-9a3c-2b7e5c1d0a11", token.UserId);
            Assert.True(history.Succeeded);
            Assert.Equal(0, history.TotalResults);
        }

        private static FormUrlEncodedContent Form(string username, string password)
        {
            return new FormUrlEncodedContent(new Dictionary<string, string> { { "username", username }, { "password", password } });
        }
    }
}

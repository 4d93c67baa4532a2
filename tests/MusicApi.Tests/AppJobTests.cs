using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Nokia.Music.Private.Commands;
using Nokia.Music.Private.Types.AnonAccount;
using Nokia.Music.Private.Types.Home;
using Nokia.Music.Private.Types.Payments;
using Nokia.Music.Private.Views;
using Nokia.Music.Types;
using Xunit;

namespace MusicApi.Tests
{
    /// <summary>
    /// The calls the Android app's feature layer makes: its start-up view, home screen, stream
    /// links and payments.
    /// </summary>
    [Collection("service")]
    public sealed class AppJobTests
    {
        private readonly ServiceFixture _service;

        public AppJobTests(ServiceFixture service)
        {
            this._service = service;
        }

        private async Task<Nokia.Music.MusicClient> SignedInAsync()
        {
            var auth = new TestAuthProvider();
            var settings = this._service.Settings();
            settings.ConsumerKey = "consumer";
            settings.AuthHeaderProvider = auth;
            var token = await this._service.Client(settings).GetAnonAccountAsync(Scope.AllAnonScopes, new AnonUserRequestParameters { DeviceId = "device-app", HardwareId = "hw" });
            auth.Token = token.Result.AccessToken;
            auth.UserId = token.Result.UserId.ToString();
            return this._service.Client(settings);
        }

        [Fact]
        public async Task StartUpViewGivesFeaturesTerritoryAndOfferings()
        {
            var client = await this.SignedInAsync();

            var view = await client.GetUserHomeViewAsync(new UserHomeView());

            Assert.Equal("gb", view.Result.Territory);
            Assert.Equal(6, view.Result.ActiveFeatures.SkipSettings.MaxAllowed);
            Assert.Equal(4, view.Result.ActiveFeatures.OfflineStationLimit);
            Assert.NotEmpty(view.Result.Subscriptions.Offerings.Single().Packages);
            Assert.Contains("activefeatures", view.RawResponse);
        }

        // Stream links (on-demand play, saved tracks) are for subscribers: the user without a subscription is refused.
        [Fact]
        public async Task HomeScreenComesForTheUserAndStreamLinksAreRefusedWithoutASubscription()
        {
            var client = await this.SignedInAsync();

            var home = await client.GetHomescreenAsync(new HomeRequest());
            var links = await client.GetMediaLinksAsync(SoundQuality.High, new[] { "t300", "nosuchtrack" });

            Assert.Equal(HomeItemType.MyMix, home.Result.Items.First().ItemType);
            Assert.Contains(home.Result.Items, i => i.Mix != null && i.Mix.Id == "m500");
            Assert.False(links.Succeeded);
            Assert.Equal(HttpStatusCode.Forbidden, links.StatusCode);
        }

        [Fact]
        public async Task PaymentsAreNeverTaken()
        {
            var client = await this.SignedInAsync();

            var start = await client.StartPaymentAsync("o800", Platform.Android, "10", ProviderId.OperatorBilling, "hash", "request-1", "234", "o800-P1M", true, "maker");
            var status = await client.PaymentTransactionStatusAsync("tx-1");

            Assert.False(start.Succeeded);
            Assert.Equal((HttpStatusCode)402, start.StatusCode);
            Assert.Equal(TransactionStatus.Failed, status.Result);
        }
    }
}

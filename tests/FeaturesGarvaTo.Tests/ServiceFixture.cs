using System;
using System.Threading.Tasks;
using MusicService;
using Nokia.Music;
using Nokia.Music.Private.Settings;
using Nokia.Music.Private.Types.AnonAccount;
using Nokia.Music.Types;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FeaturesGarvaTo.Tests
{
    /// <summary>
    /// Starts the music service stand-in on a free port, points the clients at it, and gives
    /// music clients signed in as a new anonymous user, as the app's anonymous sign-in does.
    /// </summary>
    public sealed class ServiceFixture : IDisposable
    {
        public ServiceFixture()
        {
            Host = new MusicServiceHost();
            Host.Start(0);
            MusicServiceEndpoint.BaseUrl = Host.BaseAddress;
        }

        public MusicServiceHost Host { get; private set; }

        public async Task<MusicClient> AnonymousClientAsync()
        {
            var auth = new TestAuthProvider();
            var settings = new TestClientSettings { EntApiClientToken = "test-client", ConsumerKey = "consumer", AuthHeaderProvider = auth };
            var token = await new MusicClient(settings).GetAnonAccountAsync(Scope.AllAnonScopes, new AnonUserRequestParameters { DeviceId = Guid.NewGuid().ToString("N"), HardwareId = "hw" });
            Assert.True(token.Succeeded);
            auth.Token = token.Result.AccessToken;
            auth.UserId = token.Result.UserId.ToString();
            return new MusicClient(settings);
        }

        public void Dispose()
        {
            MusicServiceEndpoint.BaseUrl = null;
            Host.Stop();
        }
    }

    [CollectionDefinition("service")]
    public sealed class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }
}

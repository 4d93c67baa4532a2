using System.Net;
using System.Threading.Tasks;
using MusicService;
using Xunit;

namespace MusicApi.Tests
{
    /// <summary>
    /// The service's tokens are sealed with its key: one sealed under another key is refused.
    /// </summary>
    [Collection("service")]
    public sealed class TokenTests
    {
        private readonly ServiceFixture _service;

        public TokenTests(ServiceFixture service)
        {
            this._service = service;
        }

        [Fact]
        public async Task TokenSealedWithAnotherKeyIsRefused()
        {
            using (var other = new MusicServiceHost())
            {
                other.Start(0);
                var grant = other.Users.GrantForCode(other.Users.SignIn("listener@example.org", "open-sesame"), "read_userhistory");
                var settings = this._service.Settings();
                settings.AuthHeaderProvider = new TestAuthProvider { Token = grant.AccessToken, UserId = grant.UserId };

                var response = await this._service.Client(settings).GetUserPlayHistoryAsync();

                Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
            }
        }
    }
}

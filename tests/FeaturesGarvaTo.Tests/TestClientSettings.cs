using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Nokia.Music.Internal.Authorization;
using Nokia.Music.Private.Settings;

namespace FeaturesGarvaTo.Tests
{
    /// <summary>
    /// First-party settings as the app's settings class makes them: territory gb, language en.
    /// </summary>
    public sealed class TestClientSettings : FirstPartyClientSettings
    {
        public override string UserAgent
        {
            get { return "FeaturesGarvaTo.Tests/1.0"; }
        }

        protected override string GetCurrentCountryCode()
        {
            return "gb";
        }

        protected override string GetCurrentLanguage()
        {
            return "en";
        }
    }

    /// <summary>
    /// Holds the signed-in user's token and id and signs token requests.
    /// </summary>
    public sealed class TestAuthProvider : IAuthHeaderDataProvider
    {
        public string Token { get; set; }

        public string UserId { get; set; }

        public Task<string> GetUserTokenAsync()
        {
            return Task.FromResult(Token);
        }

        public Task<string> GetUserIdAsync()
        {
            return Task.FromResult(UserId);
        }

        public string HashForTokenAuthentication(string data)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes("test-secret")))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(data)));
            }
        }

        public Task InvalidateUserTokenAsync()
        {
            Token = null;
            return Task.CompletedTask;
        }
    }
}

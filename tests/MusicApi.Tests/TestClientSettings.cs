using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Nokia.Music.Internal.Authorization;
using Nokia.Music.Private.Settings;

namespace MusicApi.Tests
{
    /// <summary>
    /// First-party settings as the apps' settings classes make them: territory gb, language en.
    /// </summary>
    public sealed class TestClientSettings : FirstPartyClientSettings
    {
        public string Territory { get; set; } = "gb";

        public override string UserAgent
        {
            get { return "MusicApi.Tests/1.0"; }
        }

        protected override string GetCurrentCountryCode()
        {
            return this.Territory;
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
            return Task.FromResult(this.Token);
        }

        public Task<string> GetUserIdAsync()
        {
            return Task.FromResult(this.UserId);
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
            this.Token = null;
            return Task.CompletedTask;
        }
    }
}

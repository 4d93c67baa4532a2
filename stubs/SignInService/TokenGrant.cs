// Stand-in for the sign-in service's token records: what an issued token stands for.
using System;

namespace SignInService
{
    /// <summary>An issued token read back: its kind, the account it was issued to and when it expires.</summary>
    public sealed class TokenGrant
    {
        /// <summary>OAuth 1.0 account token.</summary>
        public const string OAuth10 = "t1";

        /// <summary>OAuth 2.0 access token.</summary>
        public const string AccessToken = "at";

        /// <summary>OAuth 2.0 refresh token.</summary>
        public const string RefreshToken = "rt";

        public string Token { get; set; }

        public string Kind { get; set; }

        public string AccountId { get; set; }

        public DateTime Expires { get; set; }

        public int TimeToLiveSeconds
        {
            get { return Math.Max(0, (int)(this.Expires - DateTime.UtcNow).TotalSeconds); }
        }
    }
}

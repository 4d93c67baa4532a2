// Stand-in for the music service's token service: one grant.
using System;

namespace MusicService
{
    /// <summary>
    /// An access token with its refresh token, user, scopes and expiry.
    /// </summary>
    public sealed class TokenGrant
    {
        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }

        public string UserId { get; set; }

        public string Scope { get; set; }

        public DateTime ExpiresUtc { get; set; }
    }
}

using System;

namespace Nokia.Music.Types
{
    /// <summary>
    /// A user's token as a third-party client holds it between calls.
    /// </summary>
    public sealed class AuthToken
    {
        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }

        public DateTime ExpiresUtc { get; set; }

        public string UserId { get; set; }

        public string Territory { get; set; }

        /// <summary>
        /// True once the access token has run out and must be refreshed.
        /// </summary>
        public bool IsExpired
        {
            get { return this.ExpiresUtc <= DateTime.UtcNow; }
        }

        internal static AuthToken FromTokenResponse(Nokia.Music.Internal.Authorization.TokenResponse response)
        {
            return response == null ? null : new AuthToken
            {
                AccessToken = response.AccessToken,
                RefreshToken = response.RefreshToken,
                ExpiresUtc = response.ExpiresUtc,
                UserId = response.UserId == Guid.Empty ? null : response.UserId.ToString(),
                Territory = response.Territory
            };
        }
    }
}

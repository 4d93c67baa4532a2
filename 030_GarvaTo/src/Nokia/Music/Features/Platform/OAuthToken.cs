namespace Nokia.Music.Features.Platform
{
    using System;

    /// <summary>
    /// Represents an OAuth token.
    /// </summary>
    public class OAuthToken
    {
        private const int TokenRefreshWindowInMinutes = 20;

        /// <summary>
        /// Gets or sets the expiry time of the token.
        /// </summary>
        public DateTime Expiry { get; set; }

        /// <summary>
        /// Gets or sets the bearer token.
        /// </summary>
        public string BearerToken { get; set; }

        /// <summary>
        /// Gets or sets the refresh token that can be used to renew the bearer token.
        /// </summary>
        public string RefreshToken { get; set; }

        /// <summary>
        /// Gets a value indicating whether the token is about to expire and should be refreshed at the next convenient point.
        /// </summary>
        public bool IsAboutToExpire
        {
            get
            {
                // True within 20 minutes before expiry and also after expiry; a token expiring at
                // 12:30 counts as about to expire from 12:10 on.
                return this.Expiry < System.ServerTime.UtcNow.AddMinutes(TokenRefreshWindowInMinutes);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the token has expired.
        /// </summary>
        public bool HasExpired
        {
            get
            {
                // Compared with server time rather than the device clock, so a wrong local clock
                // does not change the result.
                return this.Expiry < System.ServerTime.UtcNow;
            }
        }
    }
}

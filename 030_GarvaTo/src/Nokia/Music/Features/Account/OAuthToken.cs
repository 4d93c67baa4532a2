namespace Nokia.Music.Features.Account
{
    using System;
    using Nokia.Music.Features.Utilities.Timers;
    using ServerTime = Nokia.Music.Features.Utilities.Timers.ServerTime; // not System.ServerTime

    /// <summary>
    ///     Contains refresh and bearer token for OAuth authoirsation.
    /// </summary>
    public class OAuthToken
    {
        /// <summary>
        /// The number of minutes before actual token expires to treat it as expired
        /// (for pre-emptive refreshing) 
        /// </summary>
        private const int TokenRefreshWindowInMinutes = 20; 

        /// <summary>
        ///     Gets or sets the bearer token.
        /// </summary>
        /// <value>
        ///     The bearer token.
        /// </value>
        public string BearerToken { get; set; }

        /// <summary>
        ///     Gets or sets the expiry.
        /// </summary>
        /// <value>
        ///     The expiry.
        /// </value>
        public DateTime Expiry { get; set; }

        /// <summary>
        /// Whether the token has expired 
        /// </summary>
        public bool HasExpired
        {
            // The check uses ServerTime rather than the local clock, so expiry is judged against
            // server time even when the device clock is off.
            get
            {
                return this.Expiry < ServerTime.UtcNow;
            }
        }

        /// <summary>
        /// Whether the token is about to expire (less than defined number of minutes from expiry time)
        /// </summary>
        public bool IsAboutToExpire
        {
            // Example: with Expiry at 12:00 and server time 11:45, 11:45 plus 20 minutes is 12:05,
            // so the token is about to expire while HasExpired is still false. Any expired token
            // is also about to expire.
            get
            {
                return this.Expiry < ServerTime.UtcNow.AddMinutes(TokenRefreshWindowInMinutes);
            }
        }

        /// <summary>
        ///     Gets or sets the refresh token.
        /// </summary>
        /// <value>
        ///     The refresh token.
        /// </value>
        public string RefreshToken { get; set; }
    }
}

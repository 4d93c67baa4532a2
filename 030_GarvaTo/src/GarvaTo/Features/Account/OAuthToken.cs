/*
 * Holds a bearer and refresh token with their expiry, judged against server time. IsAboutToExpire
 * is true within 20 minutes of expiry and also once expired: expiry 10:15 checked at 10:00 gives
 * true while HasExpired is false.
 */
using System;
using Nokia.Music.Private.Types;
using GarvaTo.Features.Utilities.Timers;
using ServerTime = GarvaTo.Features.Utilities.Timers.ServerTime;

namespace GarvaTo.Features.Account
{
    public class OAuthToken
    {
        private const int TokenRefreshWindowInMinutes = 20;

        public string BearerToken { get; set; }

        public DateTime Expiry { get; set; }

        public bool HasExpired
        {
            get { return (Expiry < ServerTime.UtcNow); }
        }

        public bool IsAboutToExpire
        {
            get { return (Expiry < ServerTime.UtcNow.AddMinutes(TokenRefreshWindowInMinutes)); }
        }

        public string RefreshToken { get; set; }
    }
}

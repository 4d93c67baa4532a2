/*
 * Keeps the signed-in user's id, OAuth token, territory and UI language. It hands these to the
 * authorization code as auth header data and as the user id. UpdateUser and UpdateTerritory set
 * them. InvalidateUserTokenAsync marks the shared token as expired, at most once per minute of
 * server time.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using GarvaTo.Features.Account;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Features.Utilities.Timers;
using Nokia.Music.Internal.Authorization;
using ServerTime = GarvaTo.Features.Utilities.Timers.ServerTime;

namespace GarvaTo.Features.Environment
{
    public class AccountInfo : IAuthHeaderDataProvider, IUserIdProvider, ISetAccountInfo
    {
        private readonly IAnonAuthenticationHasher _anonAuthenticationHasher;
        /// <summary>
        /// Starts at DateTime.MinValue, so the first invalidation always passes the one-minute
        /// guard.
        /// </summary>
        private DateTime _lastInvalidatedToken;

        public AccountInfo(IAnonAuthenticationHasher anonAuthenticationHasher)
        {
            _anonAuthenticationHasher = anonAuthenticationHasher;
            // Holds the two-letter code of the current UI culture in lower case, for example "en".
            Language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLowerInvariant();
        }

        public OAuthToken Token { get; private set; }

        public string Id { get; private set; }

        public string Territory { get; private set; }

        public string Language { get; private set; }

        public Task<string> GetUserTokenAsync()
        {
            // Returns an empty string, not null, when no token has been set.
            return Task.FromResult(Token == null ? string.Empty : Token.BearerToken);
        }

        public string HashForTokenAuthentication(string data)
        {
            return _anonAuthenticationHasher.HashForAnonAuthentication(data);
        }

        public Task<string> GetUserIdAsync()
        {
            return Task.FromResult(Id);
        }

        /// <summary>
        /// The server has indicated that the token we have has expired
        /// </summary>
        public Task InvalidateUserTokenAsync()
        {
            // guard token invalidation from old (cached) data - do not refresh token when we received new data this recently
            if (Token != null && ServerTime.UtcNow - _lastInvalidatedToken > TimeSpan.FromMinutes(1))
            {
                Logger.Critical(this, "InvalidateUserTokenAsync: User token no longer valid - expiring now");
                // Changes the token object held by this instance in place, so anything else
                // holding the same object sees it as expired.
                Token.Expiry = DateTime.MinValue;
                // For the next minute, repeat calls (for example from stale cached responses)
                // leave the token alone.
                _lastInvalidatedToken = ServerTime.UtcNow;
            }

            return Task.FromResult(0);
        }

        #region ISetAccountInfo

        public void UpdateUser(string userId, OAuthToken token)
        {
            Id = userId;
            Token = token;
        }

        public void UpdateTerritory(string territory)
        {
            Territory = territory;
        }
        #endregion ISetAccountInfo
    }
}

using System;
using Newtonsoft.Json.Linq;
using Nokia.Music.Types;

namespace Nokia.Music.Internal.Authorization
{
    /// <summary>
    /// A token grant from the token service.
    /// </summary>
    public class TokenResponse
    {
        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }

        /// <summary>
        /// Lifetime of the access token in seconds from the grant.
        /// </summary>
        public int ExpiresIn { get; set; }

        /// <summary>
        /// When the access token runs out, worked out from ExpiresIn at the time of the grant.
        /// </summary>
        public DateTime ExpiresUtc { get; set; }

        public Guid UserId { get; set; }

        public string Territory { get; set; }

        public Scope Scopes { get; set; }

        public string TokenType { get; set; }

        internal static TokenResponse FromJToken(JToken item, IMusicClientSettings settings)
        {
            if (item == null)
            {
                return null;
            }

            Guid userId;
            Guid.TryParse(item.Value<string>("userid"), out userId);
            var expiresIn = item.Value<int?>("expires_in") ?? 0;
            return new TokenResponse
            {
                AccessToken = item.Value<string>("access_token"),
                RefreshToken = item.Value<string>("refresh_token"),
                TokenType = item.Value<string>("token_type"),
                ExpiresIn = expiresIn,
                ExpiresUtc = DateTime.UtcNow.AddSeconds(expiresIn),
                UserId = userId,
                Territory = item.Value<string>("territory"),
                Scopes = ScopeExtensions.ParseScopes(item.Value<string>("scope"))
            };
        }
    }
}

// Stand-in for the sign-in service's token authority: issues tokens and checks the ones clients present.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace SignInService
{
    /// <summary>
    /// Tokens are computed, not stored: a token carries its kind, account id, expiry and a random part, sealed
    /// with an HMAC under the service's token key; its secret is an HMAC of the token. A token read back is
    /// valid while its seal matches and it has not expired, so tokens stay valid across restarts of a service
    /// that keeps its tokenKey.
    /// </summary>
    public sealed class TokenIssuer
    {
        private readonly byte[] _key;

        public TokenIssuer(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                this._key = RandomNumberGenerator.GetBytes(32);
            }
            else
            {
                this._key = Encoding.UTF8.GetBytes(key);
            }
        }

        public TokenGrant Issue(string kind, string accountId, int ttlSeconds)
        {
            var expires = DateTime.UtcNow.AddSeconds(ttlSeconds);
            expires = new DateTime(expires.Ticks - (expires.Ticks % TimeSpan.TicksPerSecond), DateTimeKind.Utc);
            long unix = new DateTimeOffset(expires).ToUnixTimeSeconds();
            string payload = kind + "|" + accountId + "|" + unix.ToString(CultureInfo.InvariantCulture) + "|"
                             + Convert.ToHexString(RandomNumberGenerator.GetBytes(8)).ToLowerInvariant();
            string token = Base64Url(Encoding.UTF8.GetBytes(payload)) + "." + Base64Url(this.Mac(payload)).Substring(0, 22);
            return new TokenGrant { Token = token, Kind = kind, AccountId = accountId, Expires = expires };
        }

        /// <summary>The token's secret (OAuth 1.0 token secret).</summary>
        public string SecretOf(string token)
        {
            return Convert.ToBase64String(this.Mac("secret|" + token));
        }

        /// <summary>The grant of a token of the given kind; null when the token is forged, of another kind or expired.</summary>
        public TokenGrant Read(string token, string kind)
        {
            if (string.IsNullOrEmpty(token))
            {
                return null;
            }
            int dot = token.IndexOf('.');
            if (dot <= 0)
            {
                return null;
            }
            string payload;
            try
            {
                payload = Encoding.UTF8.GetString(FromBase64Url(token.Substring(0, dot)));
            }
            catch (FormatException)
            {
                return null;
            }
            string seal = Base64Url(this.Mac(payload)).Substring(0, 22);
            if (!CryptographicOperations.FixedTimeEquals(Encoding.ASCII.GetBytes(seal), Encoding.ASCII.GetBytes(token.Substring(dot + 1))))
            {
                return null;
            }
            string[] parts = payload.Split('|');
            long unix;
            if (parts.Length != 4 || parts[0] != kind || !long.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out unix))
            {
                return null;
            }
            var expires = DateTimeOffset.FromUnixTimeSeconds(unix).UtcDateTime;
            if (expires <= DateTime.UtcNow)
            {
                return null;
            }
            return new TokenGrant { Token = token, Kind = kind, AccountId = parts[1], Expires = expires };
        }

        private byte[] Mac(string text)
        {
            using (var hmac = new HMACSHA256(this._key))
            {
                return hmac.ComputeHash(Encoding.UTF8.GetBytes(text));
            }
        }

        private static string Base64Url(byte[] data)
        {
            return Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        private static byte[] FromBase64Url(string text)
        {
            string s = text.Replace('-', '+').Replace('_', '/');
            switch (s.Length % 4)
            {
                case 2: s += "=="; break;
                case 3: s += "="; break;
            }
            return Convert.FromBase64String(s);
        }
    }
}

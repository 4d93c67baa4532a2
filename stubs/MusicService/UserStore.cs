// Stand-in for the music service's sign-in and user stores (in memory).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace MusicService
{
    /// <summary>
    /// Users (from the catalogue file, plus anonymous ones made on request), authorisation codes
    /// and token grants. Only the file's user name and password sign in; nothing grants a paid
    /// subscription.
    /// </summary>
    public sealed class UserStore
    {
        public const int TokenLifetimeSeconds = 3600;

        private readonly object _lock = new object();
        private readonly Dictionary<string, UserAccount> _users = new Dictionary<string, UserAccount>();
        private readonly Dictionary<string, string> _passwords = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> _codes = new Dictionary<string, string>();
        private readonly Dictionary<string, TokenGrant> _accessTokens = new Dictionary<string, TokenGrant>();
        private readonly Dictionary<string, TokenGrant> _refreshTokens = new Dictionary<string, TokenGrant>();
        private readonly Dictionary<string, string> _anonByDevice = new Dictionary<string, string>();

        public UserStore(Catalogue catalogue)
        {
            foreach (JObject user in catalogue.Data["users"])
            {
                var account = new UserAccount { Id = (string)user["id"], Name = (string)user["name"], Territory = (string)user["territory"] };
                this._users[account.Id] = account;
                this._passwords[(string)user["username"]] = (string)user["password"] + "\n" + account.Id;
            }
        }

        public object SyncRoot
        {
            get { return this._lock; }
        }

        /// <summary>
        /// An authorisation code for a correct user name and password, else null.
        /// </summary>
        public string SignIn(string username, string password)
        {
            lock (this._lock)
            {
                string entry;
                if (username == null || password == null || !this._passwords.TryGetValue(username, out entry))
                {
                    return null;
                }

                var parts = entry.Split('\n');
                if (parts[0] != password)
                {
                    return null;
                }

                var code = NewId();
                this._codes[code] = parts[1];
                return code;
            }
        }

        /// <summary>
        /// Exchanges a code once; a used or unknown code gives null.
        /// </summary>
        public TokenGrant GrantForCode(string code, string scope)
        {
            lock (this._lock)
            {
                string userId;
                if (code == null || !this._codes.TryGetValue(code, out userId))
                {
                    return null;
                }

                this._codes.Remove(code);
                return this.Grant(userId, scope);
            }
        }

        public TokenGrant GrantForRefresh(string refreshToken)
        {
            lock (this._lock)
            {
                TokenGrant old;
                if (refreshToken == null || !this._refreshTokens.TryGetValue(refreshToken, out old))
                {
                    return null;
                }

                this._refreshTokens.Remove(refreshToken);
                this._accessTokens.Remove(old.AccessToken);
                return this.Grant(old.UserId, old.Scope);
            }
        }

        /// <summary>
        /// The anonymous user of a device (made on first request) and a grant for it.
        /// </summary>
        public TokenGrant GrantAnonymous(string deviceId, string scope, string territory)
        {
            lock (this._lock)
            {
                string userId;
                if (!this._anonByDevice.TryGetValue(deviceId, out userId))
                {
                    userId = Guid.NewGuid().ToString();
                    this._anonByDevice[deviceId] = userId;
                    this._users[userId] = new UserAccount { Id = userId, Anonymous = true, Name = "Anonymous listener", Territory = territory };
                }

                return this.Grant(userId, scope);
            }
        }

        /// <summary>
        /// The user a bearer token belongs to while it is valid, else null.
        /// </summary>
        public UserAccount UserForToken(string accessToken)
        {
            lock (this._lock)
            {
                TokenGrant grant;
                if (accessToken == null || !this._accessTokens.TryGetValue(accessToken, out grant) || grant.ExpiresUtc <= DateTime.UtcNow || grant.UserId == null)
                {
                    return null;
                }

                return this._users[grant.UserId];
            }
        }

        public UserAccount Find(string userId)
        {
            lock (this._lock)
            {
                UserAccount user;
                return this._users.TryGetValue(userId ?? string.Empty, out user) ? user : null;
            }
        }

        /// <summary>
        /// Merges the source user's history and relationships into the destination user.
        /// </summary>
        public void Merge(UserAccount source, UserAccount destination)
        {
            lock (this._lock)
            {
                destination.History.AddRange(source.History);
                destination.Relationships.AddRange(source.Relationships.Where(r => !destination.Relationships.Contains(r)));
                source.History.Clear();
                source.Relationships.Clear();
            }
        }

        /// <summary>
        /// A client token: it names no user, so user calls made with it are refused.
        /// </summary>
        public TokenGrant GrantClient(string scope)
        {
            lock (this._lock)
            {
                return this.Grant(null, scope);
            }
        }

        private TokenGrant Grant(string userId, string scope)
        {
            var grant = new TokenGrant
            {
                AccessToken = NewId(),
                RefreshToken = NewId(),
                UserId = userId,
                Scope = scope ?? string.Empty,
                ExpiresUtc = DateTime.UtcNow.AddSeconds(TokenLifetimeSeconds)
            };
            this._accessTokens[grant.AccessToken] = grant;
            this._refreshTokens[grant.RefreshToken] = grant;
            return grant;
        }

        private static string NewId()
        {
            return Guid.NewGuid().ToString("N");
        }
    }
}

// Stand-in for the music service's sign-in and user stores (in memory, kept in a file the host names; tokens sealed with a key).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MusicService
{
    /// <summary>
    /// Users (from the catalogue file, plus anonymous ones made on request), authorisation codes
    /// and token grants. Only the file's user name and password sign in; no request grants a paid
    /// subscription (only a test's own in-process MakeSubscriber call does). Tokens are sealed, not stored: each carries its kind, user, expiry, grant id and scope with an
    /// HMAC under the token key (the MUSICSERVICE_TOKEN_KEY setting, else a random key per start), so a service
    /// started again with the same key keeps the tokens it granted valid until they expire; forged, expired and
    /// refreshed ones are refused.
    /// </summary>
    public sealed class UserStore
    {
        public const int TokenLifetimeSeconds = 3600;

        public const int RefreshTokenLifetimeSeconds = 30 * 86400;

        /// <summary>The setting (environment variable) that gives the token key.</summary>
        public const string TokenKeySetting = "MUSICSERVICE_TOKEN_KEY";

        private readonly object _lock = new object();
        private readonly Dictionary<string, UserAccount> _users = new Dictionary<string, UserAccount>();
        private readonly Dictionary<string, string> _passwords = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> _codes = new Dictionary<string, string>();
        private readonly HashSet<string> _refreshedGrants = new HashSet<string>();
        private readonly byte[] _tokenKey;
        private readonly Dictionary<string, string> _anonByDevice = new Dictionary<string, string>();

        /// <summary>
        /// For a host: the token key kept in the folder (written there at the first call), so the tokens an app keeps
        /// stay valid in a later run of the service on the same folder.
        /// </summary>
        public static string KeptTokenKey(string folder)
        {
            var path = Path.Combine(folder, "musicservice-token-key");
            if (!File.Exists(path))
            {
                Directory.CreateDirectory(folder);
                File.WriteAllText(path, Convert.ToHexString(RandomNumberGenerator.GetBytes(32)));
            }

            return File.ReadAllText(path).Trim();
        }

        public UserStore(Catalogue catalogue)
        {
            var key = Environment.GetEnvironmentVariable(TokenKeySetting);
            this._tokenKey = string.IsNullOrEmpty(key) ? RandomNumberGenerator.GetBytes(32) : Encoding.UTF8.GetBytes(key);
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
        /// For a host: reads the users, the devices' anonymous users and the refreshed grants that Save kept in the
        /// file (none there: nothing), so a service started again goes on with them.
        /// </summary>
        public void Load(string path)
        {
            if (!File.Exists(path))
            {
                return;
            }

            var kept = JObject.Parse(File.ReadAllText(path));
            lock (this._lock)
            {
                foreach (var user in kept["users"].ToObject<Dictionary<string, UserAccount>>())
                {
                    this._users[user.Key] = user.Value;
                }

                foreach (var device in kept["devices"].ToObject<Dictionary<string, string>>())
                {
                    this._anonByDevice[device.Key] = device.Value;
                }

                this._refreshedGrants.UnionWith(kept["refreshed"].ToObject<List<string>>());
            }
        }

        /// <summary>Keeps the users with their data, the devices' anonymous users and the refreshed grants in the file.</summary>
        public void Save(string path)
        {
            lock (this._lock)
            {
                File.WriteAllText(path, JsonConvert.SerializeObject(new { users = this._users, devices = this._anonByDevice, refreshed = this._refreshedGrants }));
            }
        }

        /// <summary>A snapshot of the users (for a host that reports what the service received).</summary>
        public List<UserAccount> Snapshot()
        {
            lock (this._lock)
            {
                return this._users.Values.ToList();
            }
        }

        /// <summary>
        /// Host setting: checks a bearer token this store did not grant and gives the account id it stands for, or
        /// null. A host that runs the account (sign-in) service stand-in beside this one sets it, so an app that calls
        /// the music service with its account-service token (the phone app) is served as that account's user, made
        /// on first use.
        /// </summary>
        public Func<string, string> ExternalTokenAccount { get; set; }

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
                // A grant refreshes once; its user must be known (an anonymous user of an earlier start only when the host kept it).
                string grantId;
                TokenGrant old = this.ReadToken(refreshToken, "refresh", out grantId);
                if (old == null || (old.UserId != null && !this._users.ContainsKey(old.UserId)) || !this._refreshedGrants.Add(grantId))
                {
                    return null;
                }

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
                string grantId;
                UserAccount user;
                TokenGrant grant = this.ReadToken(accessToken, "access", out grantId);
                if (grant == null || grant.UserId == null || this._refreshedGrants.Contains(grantId) || !this._users.TryGetValue(grant.UserId, out user))
                {
                    return this.ExternalUser(accessToken);
                }

                return user;
            }
        }

        private UserAccount ExternalUser(string accessToken)
        {
            var check = this.ExternalTokenAccount;
            string accountId = accessToken == null || check == null ? null : check(accessToken);
            if (string.IsNullOrEmpty(accountId))
            {
                return null;
            }

            UserAccount user;
            if (!this._users.TryGetValue(accountId, out user))
            {
                user = new UserAccount { Id = accountId, Name = accountId, Territory = "gb" };
                this._users[accountId] = user;
            }

            return user;
        }

        /// <summary>
        /// In-process only (no request, setting or command reaches it): a test makes the user with this user name a
        /// subscriber; false when no such user signs in here.
        /// </summary>
        public bool MakeSubscriber(string username)
        {
            lock (this._lock)
            {
                string entry;
                UserAccount user;
                if (username == null || !this._passwords.TryGetValue(username, out entry) || !this._users.TryGetValue(entry.Split('\n')[1], out user))
                {
                    return false;
                }

                user.Subscriber = true;
                return true;
            }
        }

        /// <summary>
        /// In-process only (no request, setting or command reaches it): a test starts the free trial of the user with
        /// this id (a user signed in here or, on the account service's token, served here before); false when there
        /// is no such user.
        /// </summary>
        public bool StartTrial(string userId)
        {
            lock (this._lock)
            {
                UserAccount user;
                if (userId == null || !this._users.TryGetValue(userId, out user))
                {
                    return false;
                }

                user.TrialStarted = DateTime.UtcNow;
                return true;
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
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var grantId = NewId();
            var grant = new TokenGrant
            {
                UserId = userId,
                Scope = scope ?? string.Empty,
                ExpiresUtc = DateTimeOffset.FromUnixTimeSeconds(now + TokenLifetimeSeconds).UtcDateTime
            };
            grant.AccessToken = this.Seal("access", grant, now + TokenLifetimeSeconds, grantId);
            grant.RefreshToken = this.Seal("refresh", grant, now + RefreshTokenLifetimeSeconds, grantId);
            return grant;
        }

        private string Seal(string kind, TokenGrant grant, long expires, string grantId)
        {
            string payload = string.Join("|", kind, grant.UserId ?? string.Empty, expires.ToString(CultureInfo.InvariantCulture), grantId, grant.Scope);
            return Base64Url(Encoding.UTF8.GetBytes(payload)) + "." + Base64Url(this.Mac(payload));
        }

        /// <summary>The grant a token of the given kind stands for; null when it is forged, of another kind or expired.</summary>
        private TokenGrant ReadToken(string token, string kind, out string grantId)
        {
            grantId = null;
            int dot = token == null ? -1 : token.IndexOf('.');
            if (dot <= 0)
            {
                return null;
            }

            string payload;
            try
            {
                string text = token.Substring(0, dot).Replace('-', '+').Replace('_', '/');
                payload = Encoding.UTF8.GetString(Convert.FromBase64String(text.PadRight(text.Length + ((4 - (text.Length % 4)) % 4), '=')));
            }
            catch (FormatException)
            {
                return null;
            }

            var parts = payload.Split(new[] { '|' }, 5);
            long expires;
            if (!CryptographicOperations.FixedTimeEquals(Encoding.ASCII.GetBytes(Base64Url(this.Mac(payload))), Encoding.ASCII.GetBytes(token.Substring(dot + 1)))
                || parts.Length != 5 || parts[0] != kind || !long.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out expires)
                || expires <= DateTimeOffset.UtcNow.ToUnixTimeSeconds())
            {
                return null;
            }

            grantId = parts[3];
            return new TokenGrant { UserId = parts[1].Length == 0 ? null : parts[1], Scope = parts[4], ExpiresUtc = DateTimeOffset.FromUnixTimeSeconds(expires).UtcDateTime };
        }

        private byte[] Mac(string text)
        {
            using (var hmac = new HMACSHA256(this._tokenKey))
            {
                return hmac.ComputeHash(Encoding.UTF8.GetBytes(text));
            }
        }

        private static string Base64Url(byte[] data)
        {
            return Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        private static string NewId()
        {
            return Guid.NewGuid().ToString("N");
        }
    }
}

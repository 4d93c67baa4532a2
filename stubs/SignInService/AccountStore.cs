// Stand-in for the sign-in service's account database: the accounts and clients read from the data file.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace SignInService
{
    /// <summary>
    /// The accounts and client applications of the stand-in, read from a JSON data file (accounts.json beside the
    /// program, or the file named by SIGNIN_SERVICE_DATA or given to <see cref="Load"/>). Terms accepted through
    /// the service are kept in memory only.
    /// </summary>
    public sealed class AccountStore
    {
        public const string DataFileSetting = "SIGNIN_SERVICE_DATA";

        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true
        };

        private readonly object _gate = new object();

        public AccountStore(AccountData data)
        {
            this.Data = data ?? new AccountData();
        }

        public AccountData Data { get; }

        /// <summary>Default token lifetime in seconds (a day when the file names none).</summary>
        public int TokenTtlSeconds
        {
            get { return this.Data.TokenTtlSeconds > 0 ? this.Data.TokenTtlSeconds : 86400; }
        }

        /// <summary>Reads the given file, else SIGNIN_SERVICE_DATA, else accounts.json beside the program.</summary>
        public static AccountStore Load(string path = null)
        {
            if (string.IsNullOrEmpty(path))
            {
                path = Environment.GetEnvironmentVariable(DataFileSetting);
            }
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(AppContext.BaseDirectory, "accounts.json");
            }
            return new AccountStore(JsonSerializer.Deserialize<AccountData>(File.ReadAllText(path), Options));
        }

        public static AccountStore Parse(string json)
        {
            return new AccountStore(JsonSerializer.Deserialize<AccountData>(json, Options));
        }

        /// <summary>The account whose user name, e-mail or mobile number is the given name (case-insensitive); null if none.</summary>
        public SignInAccount Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            lock (this._gate)
            {
                return this.Data.Accounts.FirstOrDefault(a =>
                    string.Equals(a.Username, name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(a.Email, name, StringComparison.OrdinalIgnoreCase)
                    || (!string.IsNullOrEmpty(a.Mobile) && string.Equals(a.Mobile, name, StringComparison.Ordinal)));
            }
        }

        public SignInAccount FindById(string accountId)
        {
            lock (this._gate)
            {
                return this.Data.Accounts.FirstOrDefault(a => string.Equals(a.AccountId, accountId, StringComparison.Ordinal));
            }
        }

        /// <summary>Null when clients are not checked (none listed), else the client with this key (null if unknown).</summary>
        public ClientApp FindClient(string key, out bool checkedClients)
        {
            lock (this._gate)
            {
                checkedClients = this.Data.Clients != null && this.Data.Clients.Count > 0;
                if (!checkedClients)
                {
                    return null;
                }
                return this.Data.Clients.FirstOrDefault(c => string.Equals(c.Key, key, StringComparison.Ordinal));
            }
        }

        /// <summary>Records that the account accepted all terms.</summary>
        public void AcceptTerms(SignInAccount account)
        {
            lock (this._gate)
            {
                account.HasAcceptedTos = true;
                account.HasAcceptedServiceSpecificTos = true;
                account.HasAcceptedPrivacyPolicy = true;
            }
        }

        public int TtlOf(SignInAccount account)
        {
            return account.TokenTtlSeconds > 0 ? account.TokenTtlSeconds : this.TokenTtlSeconds;
        }
    }
}

// Stand-in for the sign-in service's account database: the shape of the data file (accounts.json).
using System.Collections.Generic;

namespace SignInService
{
    /// <summary>The data file: token settings, client applications and accounts.</summary>
    public sealed class AccountData
    {
        public string TokenKey { get; set; }

        public int TokenTtlSeconds { get; set; }

        public List<ClientApp> Clients { get; set; } = new List<ClientApp>();

        public List<SignInAccount> Accounts { get; set; } = new List<SignInAccount>();
    }
}

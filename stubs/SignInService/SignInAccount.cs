// Stand-in for the sign-in service's account records: one account as kept in the data file.
namespace SignInService
{
    /// <summary>
    /// An account of the stand-in: who may sign in (user name or e-mail, and password), what the service tells
    /// about the account (user info, profile, terms acceptance) and, optionally, how long its tokens live.
    /// </summary>
    public sealed class SignInAccount
    {
        public string AccountId { get; set; }

        public string Username { get; set; }

        public string Email { get; set; }

        public string Mobile { get; set; }

        public string Password { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Country { get; set; }

        public string Language { get; set; }

        /// <summary>"normal" or "shadow".</summary>
        public string AccountType { get; set; }

        public bool HasAcceptedTos { get; set; }

        public bool HasAcceptedServiceSpecificTos { get; set; }

        public bool HasAcceptedPrivacyPolicy { get; set; }

        /// <summary>Lifetime of this account's tokens in seconds; 0 takes the file's tokenTtlSeconds.</summary>
        public int TokenTtlSeconds { get; set; }
    }
}

/*
 * Plain settable holder of the account fields used for an anonymous account.
 */
namespace GarvaTo.Features.Account.Accounts
{
    public sealed class AnonAccountInfo : IAccountInfo
    {
        public string Id { get; set; }
        public string Language { get; set; }
        public string Territory { get; set; }
        public OAuthToken Token { get; set; }
        public string UserName { get; set; }
    }
}

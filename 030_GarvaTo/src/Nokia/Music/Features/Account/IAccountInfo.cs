/*
 * Account identity: user id, territory and language, plus the OAuth token.
 */
namespace Nokia.Music.Features.Account
{
    public interface IAccountInfo : IUserId, ICulture
    {
        OAuthToken Token { get; }
    }
}

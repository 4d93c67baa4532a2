/*
 * An account's user id and culture together with its OAuth token.
 */
namespace GarvaTo.Features.Account
{
    public interface IAccountInfo : IUserId, ICulture
    {
        OAuthToken Token { get; }
    }
}

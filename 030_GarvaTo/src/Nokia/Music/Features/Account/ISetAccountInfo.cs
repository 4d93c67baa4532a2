/*
 * Account info that can also replace the user, the token and the territory.
 */
namespace Nokia.Music.Features.Account
{
    public interface ISetAccountInfo : IAccountInfo
    {
        void UpdateUser(string userId, OAuthToken token);

        void UpdateTerritory(string territory);
    }
}

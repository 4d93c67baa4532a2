/*
 * Account info whose user, token and territory can be replaced.
 */
namespace GarvaTo.Features.Account
{
    public interface ISetAccountInfo : IAccountInfo
    {
        void UpdateUser(string userId, OAuthToken token);
        void UpdateTerritory(string territory);
    }
}

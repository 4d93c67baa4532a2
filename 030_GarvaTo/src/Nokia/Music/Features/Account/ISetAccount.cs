/*
 * A writable account that sets the territory or the user id and token, and switches among the
 * anonymous, cached-user, signed-in and signed-out states.
 */
using System.Threading.Tasks;

namespace Nokia.Music.Features.Account
{
    public interface ISetAccount : IAccount, IAccountInfo
    {
        void ConfigureTerritory(string territory);

        void ConfigureUser(string id, OAuthToken token);

        Task SwitchToAnonAsync();

        Task SwitchToCachedUserAsync();

        Task SwitchToSignedInAsync();

        Task SwitchToSignedOutAsync();
    }
}

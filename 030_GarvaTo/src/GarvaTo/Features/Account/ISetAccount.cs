/*
 * Writable side of IAccount: set the territory and the user with a token, raise the state-changed
 * event, and switch among anonymous, cached, signed-in and signed-out states.
 */
using System.Threading.Tasks;
using GarvaTo.Features.Account.SignInStates.Builder;
using GarvaTo.Features.Analytics;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Settings;

namespace GarvaTo.Features.Account
{
    public interface ISetAccount : IAccount
    {
        void ConfigureTerritory(string territory);
        void ConfigureUser(string id, OAuthToken token);
        void FireStateChangedEvent();
        Task SwitchToAnonAsync();
        Task SwitchToCachedUserAsync();
        Task SwitchToSignedInAsync();
        Task SwitchToSignedOutAsync();
    }
}

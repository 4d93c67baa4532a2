/*
 * Creates one ISignInState for each of the anonymous, cached-user, signed-in and signed-out
 * states, each built around the ISetAccount it is given.
 */
using GarvaTo.Features.Account.SignInStates;
using GarvaTo.Features.Account.Taste;
using GarvaTo.Features.Analytics;
using GarvaTo.Features.Notifications;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Settings;

namespace GarvaTo.Features.Account.SignInStates.Builder
{
    public interface ISignInStateBuilder
    {
        ISignInState BuildAnonState(ISetAccount account);
        ISignInState BuildCachedUserState(ISetAccount account);
        ISignInState BuildSignedInState(ISetAccount account);
        ISignInState BuildSignedOutState(ISetAccount account);
    }
}

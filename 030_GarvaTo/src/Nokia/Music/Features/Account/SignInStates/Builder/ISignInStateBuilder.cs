/*
 * Creates the four sign-in states (anonymous, cached user, signed in and signed out), each bound
 * to the given writable account.
 */
namespace Nokia.Music.Features.Account.SignInStates.Builder
{
    public interface ISignInStateBuilder
    {
        ISignInState BuildAnonState(ISetAccount account);

        ISignInState BuildCachedUserState(ISetAccount account);

        ISignInState BuildSignedInState(ISetAccount account);

        ISignInState BuildSignedOutState(ISetAccount account);
    }
}

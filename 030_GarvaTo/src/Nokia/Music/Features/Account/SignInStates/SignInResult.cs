/*
 * Outcomes of a sign-in: signed in, signed out or failure.
 */
namespace Nokia.Music.Features.Account.SignInStates
{
    public enum SignInResult
    {
        SignedIn,
        SignedOut,
        Failure
    }
}

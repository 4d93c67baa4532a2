namespace GarvaTo.Features.Account
{
    /// <summary>
    /// Requested target state, not the resulting one.
    /// </summary>
    public enum AccountStateRequirement
    {
        Anonymous,
        SignedOut,
        SilentSignIn,
        SignIn,
        // Members the callers name that this enum lacked, added after the existing ones.
        Account = Anonymous,
        AnonymouslySignedIn = Anonymous,
        Authenticated = SignIn,
        LoggedIn = SignIn,
        LoggedOut = SignedOut,
        RegisteredAndSignedIn = SignIn,
        SignedIn = SignIn,
        SignedInAndKeepMeSignedIn = SignIn,
        Silent = SilentSignIn,
        Subscriber = SignIn
    }
}

namespace GarvaTo.Features.Account
{
    /// <summary>
    /// None is the zero default, before any state has been set.
    /// </summary>
    public enum AccountState
    {
        None,
        Anonymous,
        FullAccount,
        Cached,
        SignInRequired,
        Anon = Anonymous,
        NotSignedIn = Anonymous,
        // Members the callers name that this enum lacked, added after the existing ones.
        Authenticated = FullAccount,
        External = 5,
        Local = 6,
        LoggedIn = FullAccount,
        LoggedOut = Anonymous,
        NotAuthenticated = Anonymous,
        SignedIn = FullAccount,
        SignedOut = Anonymous,
        Subscriber = FullAccount
    }
}

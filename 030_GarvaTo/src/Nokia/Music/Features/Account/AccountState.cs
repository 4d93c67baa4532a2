namespace Nokia.Music.Features.Account
{
    /// <summary>
    /// The account's current sign-in state.
    /// </summary>
    public enum AccountState
    {
        None,
        Anonymous,
        FullAccount,
        Cached,
        SignInRequired,

        // The tablet app's names (appended): signed in; online (anonymous or signed in); offline.
        SignedIn = FullAccount,
        Connected = 10,
        Online = 11,
        Offline = 12,
        Default = None
    }

    /// <summary>
    /// The sign-in state a caller asks ToStateAsync to reach.
    /// </summary>
    public enum AccountStateRequirement
    {
        Anonymous,
        SignedOut,
        SilentSignIn,
        SignIn,

        // The tablet app's requirements (appended): any working account; behind a sign-in
        // portal check; a signed-in user (asking to sign in if needed); no stored credentials
        // needed; the sign-in itself; no change asked (the phone's and tablet's plays: the user's
        // account, else an anonymous one, as Anonymous asks); a state that was reached.
        Connected = Anonymous,
        IsOnPortal = 5,
        MustBeNokiaUser,
        NoCredentials,
        SignInRequired = SignIn,
        None = Anonymous,
        Success = None
    }
}

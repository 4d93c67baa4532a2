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
        SignInRequired
    }

    /// <summary>
    /// The sign-in state a caller asks ToStateAsync to reach.
    /// </summary>
    public enum AccountStateRequirement
    {
        Anonymous,
        SignedOut,
        SilentSignIn,
        SignIn
    }
}

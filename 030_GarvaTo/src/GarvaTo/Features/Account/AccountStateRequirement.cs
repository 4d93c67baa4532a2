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
        SignIn
    }
}

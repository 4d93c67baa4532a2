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
        SignInRequired
    }
}

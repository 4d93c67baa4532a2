namespace GarvaTo.Features.Account.Authentication
{
    /// <summary>
    /// Login is the default value.
    /// </summary>
    public enum AuthenticationStartPoint
    {
        Login,
        SignUp,
        // Members the callers name that this enum lacked, added after the existing ones.
        SignIn = Login
    }
}

namespace GarvaTo.Features.Account.Authentication
{
    /// <summary>
    /// Login is the default value.
    /// </summary>
    public enum AuthenticationStartPoint
    {
        Login,
        SignUp
    }
}

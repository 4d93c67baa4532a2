/*
 * Chooses whether the web sign-in flow opens at login or at sign-up.
 */
namespace Nokia.Music.Features.Account.Authentication
{
    public enum AuthenticationStartPoint
    {
        Login,
        SignUp
    }
}

/*
 * Native sign-in providers; the authentication engine maps each one to a navigation button.
 */
namespace GarvaTo.Features
{
    public enum NativeSignInProvider
    {
        Facebook,
        Google
    }
}

/*
 * Declares a single operation that maps one input string to a hashed output string for anonymous
 * authentication.
 */
namespace Nokia.Music.Features.ClientSpecific
{
    public interface IAnonAuthenticationHasher
    {
        string HashForAnonAuthentication(string data);
    }
}

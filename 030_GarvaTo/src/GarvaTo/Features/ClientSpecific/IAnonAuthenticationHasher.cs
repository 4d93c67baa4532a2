/*
 * Turns a data string into a hash string used for anonymous authentication.
 */
namespace GarvaTo.Features.ClientSpecific
{
    public interface IAnonAuthenticationHasher
    {
        string HashForAnonAuthentication( string data );
    }
}

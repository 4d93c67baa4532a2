/*
 * Offers two string hashes, HashForPath and HashSHA1String, each of which takes a string and
 * returns a string.
 */
namespace GarvaTo.Features.ClientSpecific
{
  public interface IHasher
  {
    string HashForPath( string data );

    string HashSHA1String( string input );
  }
}

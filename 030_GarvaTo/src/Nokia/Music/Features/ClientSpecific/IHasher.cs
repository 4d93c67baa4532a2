/*
 * Two string-to-string hash operations: one for building paths, and one named for SHA-1.
 */
namespace Nokia.Music.Features.ClientSpecific
{
    public interface IHasher
    {
        string HashForPath(string data);
        string HashSHA1String(string input);
    }
}

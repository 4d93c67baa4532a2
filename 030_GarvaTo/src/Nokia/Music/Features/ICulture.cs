/*
 * Exposes the current territory and language as strings.
 */
namespace Nokia.Music.Features
{
    public interface ICulture
    {
        string Territory { get; }

        string Language { get; }
    }
}

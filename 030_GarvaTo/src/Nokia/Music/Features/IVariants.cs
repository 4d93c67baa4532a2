/*
 * Looks up a variant's string value by its key.
 */
namespace Nokia.Music.Features
{
    public interface IVariants
    {
        string Value(string key);
    }
}

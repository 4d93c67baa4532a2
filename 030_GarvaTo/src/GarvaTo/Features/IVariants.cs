/*
 * Looks up a variant's string value by key.
 */
namespace GarvaTo.Features
{
    public interface IVariants
    {
        string Value(string key);
    }
}

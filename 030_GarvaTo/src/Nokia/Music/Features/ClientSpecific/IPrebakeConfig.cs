/*
 * Returns a configuration string for the territory string it is given.
 */
namespace Nokia.Music.Features.ClientSpecific
{
    public interface IPrebakeConfig
    {
        string GetConfigForTerritory(string territory);
    }
}

/*
 * Returns a configuration string for a given territory string.
 */
namespace GarvaTo.Features.ClientSpecific
{
    public interface IPrebakeConfig
    {
        string GetConfigForTerritory( string territory );
    }
}

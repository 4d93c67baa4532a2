using Android.Content.Res;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Droid.ClientSpecific
{
    public class AndroidPrebakeLoader : IPrebakeConfig
    {
        public string GetConfigForTerritory(string territory)
        {
            // An empty string makes the caller fall back to the asset config bundled on the
            // device.
            return string.Empty; // This will force a fallback to the on-device asset config for all territories
        }
    }
}

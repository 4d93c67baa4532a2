using Android.Content.Res;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Utilities.Logging;

namespace Nokia.Music.Client.Droid.ClientSpecific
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

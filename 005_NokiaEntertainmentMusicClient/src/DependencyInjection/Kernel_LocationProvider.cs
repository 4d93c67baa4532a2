/*
 * Creates the shared LocationProvider the first time it is asked for and injects the tablet
 * application settings and the dispatcher as properties.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.GeoLocation;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_LocationProvider
    {
        private static ILocationProvider _LocationProvider;

        internal static ILocationProvider Get()
        {
            if (_LocationProvider != null)
            {
                return _LocationProvider;
            }

            var newLocationProvider = new LocationProvider();

            // The provider is cached before its properties are set. If resolving
            // ApplicationSettingsTablet or Dispatcher leads back to this Get, it returns this
            // instance instead of constructing another.
            _LocationProvider = newLocationProvider;
            
            newLocationProvider.ApplicationSettingsTablet = Kernel_ApplicationSettingsTablet.Get();
            newLocationProvider.Dispatcher = Kernel_Dispatcher.Get();

            return _LocationProvider;
        }
        
        internal static void Clear()
        {
            _LocationProvider = null;
        }

        internal static void Rebind(ILocationProvider value)
        {
            _LocationProvider = value;
        }


    }
}

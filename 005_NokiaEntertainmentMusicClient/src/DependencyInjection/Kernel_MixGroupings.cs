/*
 * Lazily builds one mix groupings model around the dispatcher plus seven dependencies set through
 * properties, the player among them, and caches it for later calls.
 */
using Nokia.Entertainment.Music.Client.Models.Radio.Groups;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    [CoverageExclude]
    internal static class Kernel_MixGroupings
    {
        private static IMixGroupings _MixGroupings;

        internal static IMixGroupings Get()
        {
            if (_MixGroupings != null)
            {
                return _MixGroupings;
            }

            // Kernel_Player.Get can set off construction of the player model and everything it
            // wires; that model is the same object Kernel_CommonPlayer returns unless a binding
            // was rebound.
            _MixGroupings = new MixGroupings(Kernel_Dispatcher.Get())
            {
                RadioStationRequestCache = Kernel_RadioStationRequestCache.Get(),
                ArtistImageProvider = Kernel_ArtistImageProvider.Get(),
                ApplicationProgress = Kernel_ApplicationProgress.Get(),
                ApplicationConfiguration = Kernel_ApplicationConfiguration.Get(),
                VisibilityModel = Kernel_VisibilityModel.Get(),
                Player = Kernel_Player.Get(),
                Culture = Kernel_Culture.Get(),
            };

            return _MixGroupings;
        }

        /// <summary>
        /// Clear leaves the player and other dependencies cached in their own bindings; the next
        /// Get wires a new model to those objects.
        /// </summary>
        internal static void Clear()
        {
            _MixGroupings = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="IMixGroupings"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="IMixGroupings"/></param>
        internal static void Rebind(IMixGroupings value)
        {
            _MixGroupings = value;
        }
    }
}

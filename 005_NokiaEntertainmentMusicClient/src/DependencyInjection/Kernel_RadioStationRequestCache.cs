/*
 * Keeps one radio station request cache backed by the music client binding, created on the first
 * Get and shared with every caller, MixGroupings included.
 */
using Nokia.Entertainment.Music.Client.Models.Radio.Groups;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    [CoverageExclude]
    internal static class Kernel_RadioStationRequestCache
    {
        private static IRadioStationRequestCache _RadioStationRequestCache;

        internal static IRadioStationRequestCache Get()
        {
            if (_RadioStationRequestCache != null)
            {
                return _RadioStationRequestCache;
            }

            // Later changes to the music client binding do not reach this cache, which keeps the
            // client it got here until Clear or Rebind(null) forces a rebuild.
            return _RadioStationRequestCache = new RadioStationRequestCache
            {
                MusicClient = Kernel_MusicClient.Get(),
            };
        }

        internal static void Clear()
        {
            _RadioStationRequestCache = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="IRadioStationRequestCache"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="IRadioStationRequestCache"/></param>
        internal static void Rebind(IRadioStationRequestCache value)
        {
            _RadioStationRequestCache = value;
        }
    }
}

/*
 * Creates the net promoter score service once, passing the culture, score settings and device
 * identifier to its constructor, and returns the cached service on every later call.
 */
using Nokia.Entertainment.Music.Client.Models.NetPromoterScore;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    [CoverageExclude]
    internal static class Kernel_NetPromoterScoreService
    {
        private static INetPromoterScoreService _NetPromoterScoreService;

        internal static INetPromoterScoreService Get()
        {
            if (_NetPromoterScoreService != null)
            {
                return _NetPromoterScoreService;
            }

            // Arguments are evaluated left to right, so on a cold start the culture binding is
            // created before the settings and device identifier bindings.
            return _NetPromoterScoreService = new NetPromoterScoreService(Kernel_Culture.Get(), Kernel_NetPromoterScoreSettings.Get(), Kernel_DeviceIdentifier.Get());
        }

        internal static void Clear()
        {
            _NetPromoterScoreService = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="INetPromoterScoreService"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="INetPromoterScoreService"/></param>
        internal static void Rebind(INetPromoterScoreService value)
        {
            _NetPromoterScoreService = value;
        }
    }
}

/*
 * Keeps one net promoter score settings object, created with no arguments on first use and handed
 * to the score service binding when that service is built.
 */
using Nokia.Entertainment.Music.Client.Models.Environment.Xml;
using Nokia.Entertainment.Music.Client.Models.NetPromoterScore;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    [CoverageExclude]
    internal static class Kernel_NetPromoterScoreSettings
    {
        private static INetPromoterScoreSettings _NetPromoterScoreSettings;

        internal static INetPromoterScoreSettings Get()
        {
            if (_NetPromoterScoreSettings != null)
            {
                return _NetPromoterScoreSettings;
            }

            // Only a null field leads here, whether at startup, after Clear or after Rebind with
            // null.
            return _NetPromoterScoreSettings = new NetPromoterScoreSettings();
        }

        /// <summary>
        /// After Clear, an existing score service keeps the settings object it was built with,
        /// while the next Get here creates a separate one.
        /// </summary>
        internal static void Clear()
        {
            _NetPromoterScoreSettings = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="INetPromoterScoreSettings"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="INetPromoterScoreSettings"/></param>
        internal static void Rebind(INetPromoterScoreSettings value)
        {
            _NetPromoterScoreSettings = value;
        }
    }
}

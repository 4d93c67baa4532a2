/*
 * Lazily creates one net promoter score settings object with no dependencies;
 * Kernel_NetPromoterScoreTriggerModel reads it through Get when wiring the trigger model.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.Models.Environment.Xml;
    using Nokia.Media.AudioAgent.Core.Models;

    [CoverageExcludeAttribute]
    public static class Kernel_NetPromoterScoreSettings
    {
        private static INetPromoterScoreSettings _NetPromoterScoreSettings;
        public static INetPromoterScoreSettings Get(int depth = 0)
        {
            if (_NetPromoterScoreSettings != null)
            {
                return _NetPromoterScoreSettings;
            }
            lock (typeof(INetPromoterScoreSettings))
            {
                // Rechecked under the lock because another thread may have stored an instance
                // between the first check and taking the lock.
                if (_NetPromoterScoreSettings != null)
                {
                    return _NetPromoterScoreSettings;
                }
                NetPromoterScoreSettings netPromoterScoreSettings = new NetPromoterScoreSettings();
                 _NetPromoterScoreSettings = netPromoterScoreSettings;
            }
            return _NetPromoterScoreSettings;
        }

        public static void Clear()
        {
            _NetPromoterScoreSettings = null;
        }

        /// <summary>
        /// A null value has the same effect as Clear, and a non-null one is returned by Get from
        /// then on.
        /// </summary>
        public static void Rebind(INetPromoterScoreSettings value)
        {
            _NetPromoterScoreSettings = value;
        }
    }
}

/*
 * Lazily creates the net promoter score trigger model with the feedback version passed to its
 * constructor, stores it, then sets ten more services as properties. Constructor dependencies are
 * resolved inside the lock, property dependencies after it, so the object can be reached through
 * the field before the properties are set. Clear forces a rebuild on the next Get; Rebind installs
 * a replacement that Get returns unwired.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.Models.NetPromoterScore;

    [CoverageExcludeAttribute]
    public static class Kernel_NetPromoterScoreTriggerModel
    {
        private static INetPromoterScoreTriggerModel _NetPromoterScoreTriggerModel;
        public static INetPromoterScoreTriggerModel Get(int depth = 0)
        {
            if (_NetPromoterScoreTriggerModel != null)
            {
                return _NetPromoterScoreTriggerModel;
            }
            NetPromoterScoreTriggerModel netPromoterScoreTriggerModel;
            lock (typeof(INetPromoterScoreTriggerModel))
            {
                if (_NetPromoterScoreTriggerModel != null)
                {
                    return _NetPromoterScoreTriggerModel;
                }
                // The feedback version is the one dependency needed at construction, so it is
                // fetched while the lock is held.
                netPromoterScoreTriggerModel = new NetPromoterScoreTriggerModel(DependencyInjection.Kernel_FeedbackVersion.Get(depth + 1));
                _NetPromoterScoreTriggerModel = netPromoterScoreTriggerModel;
            }
            netPromoterScoreTriggerModel.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);
            netPromoterScoreTriggerModel.ApplicationSettings = Kernel_ApplicationSettings.Get(depth + 1);
            netPromoterScoreTriggerModel.ApplicationState = Kernel_ApplicationState.Get(depth + 1);
            netPromoterScoreTriggerModel.DownloadPipeline = Kernel_DownloadPipeline.Get(depth + 1);
            netPromoterScoreTriggerModel.MessageBox = Kernel_MessageBox.Get(depth + 1);
            // The settings come from Kernel_NetPromoterScoreSettings, which caches them, so the
            // trigger model and any other reader see one settings object.
            netPromoterScoreTriggerModel.NetPromoterScoreSettings = Kernel_NetPromoterScoreSettings.Get(depth + 1);
            netPromoterScoreTriggerModel.PlayerModel = Kernel_PlayerModel.Get(depth + 1);
            netPromoterScoreTriggerModel.SignInManager = Kernel_SignInManager.Get(depth + 1);
            netPromoterScoreTriggerModel.StoreSettings = Kernel_StoreSettings.Get(depth + 1);
            netPromoterScoreTriggerModel.VersionModel = Kernel_VersionModel.Get(depth + 1);
            return _NetPromoterScoreTriggerModel;
        }

        public static void Clear()
        {
            _NetPromoterScoreTriggerModel = null;
        }

        public static void Rebind(INetPromoterScoreTriggerModel value)
        {
            _NetPromoterScoreTriggerModel = value;
        }
    }
}

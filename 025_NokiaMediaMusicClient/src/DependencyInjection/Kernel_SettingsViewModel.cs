/*
 * Lazily creates one shared SettingsViewModel, the largest resolver here, and returns it from
 * every later Get until Clear or Rebind changes the cache. The object is constructed without
 * arguments under a lock, cached, and then given twenty-eight properties from other Kernel_
 * resolvers at depth plus one. Its UserSettings comes from Kernel_UserSettingsViewModel.Get, which
 * caches too, so it is the same instance any other caller of that resolver receives.
 */
using Nokia.Media.MusicClient.ViewModels.Settings;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Only DI is here")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Generated DI resolver, only one type")]
    [CoverageExclude]
    public static class Kernel_SettingsViewModel
    {
        /// <summary>
        /// Shared instance; null means the next Get builds and injects a new one.
        /// </summary>
        private static SettingsViewModel _SettingsViewModel;
        
        /// <param name="depth">Dependency graph depth, for internal use only.</param>
        /// <returns>The newly created or previously initialized object.</returns>
        public static SettingsViewModel Get(int depth = 0)
        {
            // Lock-free fast path once the instance exists or was rebound.
            if (_SettingsViewModel != null)
            {
                return _SettingsViewModel;
            }

            SettingsViewModel instance;
            // Serialises the first build; the inner check returns an instance another thread
            // finished while this one waited.
            lock (typeof(SettingsViewModel))
            {
                if (_SettingsViewModel != null)
                {
                    return _SettingsViewModel;
                }

                instance = new SettingsViewModel();
                // Cached before the twenty-eight property calls so that any of them that re-enters
                // this Get receives this object rather than starting another build.
                _SettingsViewModel = instance;
            }
    
            instance.AudioQualityManager = Kernel_AudioQualityManager.Get(depth + 1);
            instance.DownloadPipeline = Kernel_DownloadPipeline.Get(depth + 1);
            instance.GeoProvider = Kernel_GeoProvider.Get(depth + 1);
            instance.NetPromoterScoreSettings = Kernel_NetPromoterScoreSettings.Get(depth + 1);
            instance.NetPromoterScoreTriggerModel = Kernel_NetPromoterScoreTriggerModel.Get(depth + 1);
            instance.NokiaAccountSettings = Kernel_NokiaAccountSettings.Get(depth + 1);
            instance.NotificationEnabled = Kernel_NotificationsEnabledModel.Get(depth + 1);
            instance.OfflineRadio = Kernel_OfflineRadio.Get(depth + 1);
            instance.PhoneTasks = Kernel_PhoneTasks.Get(depth + 1);
            instance.PrivacySettings = Kernel_PrivacySettings.Get(depth + 1);
            instance.RadioEnabled = Kernel_RadioEnabled.Get(depth + 1);
            instance.ShouldShowStoreModel = Kernel_ShouldShowStoreModel.Get(depth + 1);
            instance.SignInManager = Kernel_SignInManager.Get(depth + 1);
            instance.StoreSettings = Kernel_StoreSettings.Get(depth + 1);
            instance.Subscription = Kernel_SubscriptionTemp.Get(depth + 1);
            instance.UserEntitlements = Kernel_UserEntitlements.Get(depth + 1);
            // The nested resolver runs at this depth plus one, which is 1 for a top-level Get, and
            // resolves its own dependencies at 2.
            instance.UserSettings = Kernel_UserSettingsViewModel.Get(depth + 1);
            instance.VersionModel = Kernel_VersionModel.Get(depth + 1);
            instance.ApplicationCulture = Kernel_ApplicationCulture.Get(depth + 1);
            instance.ApplicationScopeProgressIndicator = Kernel_ApplicationScopeProgressIndicator.Get(depth + 1);
            instance.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
            instance.ExceptionLog = Kernel_ExceptionLog.Get(depth + 1);
            instance.MessageBox = Kernel_MessageBox.Get(depth + 1);
            instance.MusicApiFactory = Kernel_MusicClientFactory.Get(depth + 1);
            instance.Navigation = Kernel_NavigationModel.Get(depth + 1);
            instance.ResponseErrorHandler = Kernel_ResponseErrorHandler.Get(depth + 1);
            instance.ErrorAlerter = Kernel_ErrorAlerter.Get(depth + 1);
            instance.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);
    
            // Returns the field, so a Clear or Rebind during the long injection decides the
            // result.
            return _SettingsViewModel;
        }

        /// <summary>
        /// Clear the internal reference to ensure we release all references to the actual object
        /// </summary>
        public static void Clear()
        {
            // Drops this cache only; the UserSettings object stays cached in its own resolver.
            _SettingsViewModel = null;
        }

        /// <summary>
        /// Allow injection source to change the original type registered in the container
        /// </summary>
        public static void Rebind(SettingsViewModel value)
        {
            // Later Get calls return this object with none of the properties above set.
            _SettingsViewModel = value;
        }
    }
}

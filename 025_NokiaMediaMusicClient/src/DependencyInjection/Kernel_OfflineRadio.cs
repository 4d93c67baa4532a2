using Nokia.Media.MusicClient.Models.Radio.Offline;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Designed to hold an instance of the kernel-level singleton for
    /// <see cref="IOfflineRadio"/>
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_OfflineRadio
    {
        /// <summary>
        /// Holds the member that will hold the instance of IOfflineRadio
        /// </summary>
        private static IOfflineRadio _OfflineRadio;

        /// <summary>
        /// Nested getter for IOfflineRadio.
        /// </summary>
        /// <param name="depth">Depth of nesting injections</param>
        /// <returns>Returns an instance of type IOfflineRadio</returns>
        public static IOfflineRadio Get(int depth = 0)
        {
            if (_OfflineRadio != null) return _OfflineRadio;
            OfflineRadioModel t;
            lock (typeof(IOfflineRadio))
            {
                // The check under the lock ensures a racing first call does not replace the stored
                // model.
                if (_OfflineRadio != null) return _OfflineRadio;
                // The constructor needs the player model, so Kernel_PlayerModel is built first if
                // it is not cached. This happens inside the lock and before this instance is
                // published.
                t = new OfflineRadioModel(Kernel_ApplicationDispatcherService.Get(depth + 1), Kernel_PlayerModel.Get(depth + 1), Kernel_DeviceNetworkInformation.Get(depth + 1), Kernel_Serialiser.Get(depth + 1), Kernel_PremiumLimitsMessager.Get(depth + 1), Kernel_OperatingSystemEnvironment.Get(depth + 1));
                
                _OfflineRadio = t;
            }
            // Everything below is injected after the lock, once the instance is reachable. Holders
            // that resolve back to the offline radio receive this object instead of recursing,
            // although it is only partly wired until this method returns.
            t.NokiaAccountProxy = Kernel_NokiaAccountProxy.Get(depth + 1);
            t.UserEntitlements = Kernel_UserEntitlements.Get(depth + 1);
            t.MessageBox = Kernel_MessageBox.Get(depth + 1);
            t.Analytics = Kernel_MusicClientAnalytics.Get(depth + 1);
            t.PremiumConcurrencyManager = Kernel_PremiumConcurrencyManager.Get(depth + 1);
            t.RestoreModel = Kernel_RestoreModel.Get(depth + 1);
            t.FeatureInjection = Kernel_FeatureInjection.Get(depth + 1);
            t.NmuUserOperationFactory = Kernel_NmuUserOperationFactory.Get(depth + 1);
            t.Pipeline = Kernel_DownloadPipeline.Get(depth + 1);
            t.ClientFactory = Kernel_MusicClientFactory.Get(depth + 1);
            t.MediaCache = Kernel_MediaCache.Get(depth + 1);
            t.ExceptionLog = Kernel_ExceptionLog.Get(depth + 1);
            // Both tile models are resolved here. The play-me tile model is published before its
            // own properties are set, so this step does not depend on that model's wiring.
            t.RadioTileModel = Kernel_RadioTileModel.Get(depth + 1);
            t.PlayMeTileModel = Kernel_PlayMeTileModel.Get(depth + 1);
            t.History = Kernel_History.Get(depth + 1);
            t.RadioDataChargesWarningModel = Kernel_RadioDataChargesWarningModel.Get(depth + 1);
            t.HighQualityModel = Kernel_HighQualityModel.Get(depth + 1);
            t.ResponseErrorHandler = Kernel_ResponseErrorHandler.Get(depth + 1);
            t.ApplicationSettings = Kernel_ApplicationSettings.Get(depth + 1);
            t.UserHistoryDownloading = Kernel_UserHistoryDownloading.Get(depth + 1);

            return _OfflineRadio;
        }

        public static void Clear()
        {
            // Clearing drops only this reference. Models such as the recent radio model that
            // already hold the old instance keep it.
            _OfflineRadio = null;
        }
        
        /// <summary>
        /// Sets the underlying IOfflineRadio member. This disables further automatic detection of the type.
        /// </summary>
        /// <param name="value">Value of he new type</param>
        public static void Rebind(IOfflineRadio value)
        {
            _OfflineRadio = value;
		}
	}
}

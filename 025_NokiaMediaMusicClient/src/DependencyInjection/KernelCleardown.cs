/*
 * Runs the static Clear method of each Kernel_ and Concrete_ type, one after another, from a
 * single entry point. The types listed include every Kernel_ type that ViewModelLocator reads
 * through Get(0), so a type the locator exposes stays covered here only if it keeps its own line.
 * The method has no parameters and no return value. It also has no try or catch, so an exception
 * from any one Clear ends the method and leaves every later type in the list untouched.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary> 
    /// Single clear down point for all Kernel type caches 
    /// </summary>
    [CoverageExcludeAttribute]
    public static class KernelCleardown
    {
        /// <summary>
        /// Clears singletons
        /// </summary>
        public static void Clear()
        {
            // Calls run strictly in the order written, and nothing here checks whether a type was
            // used before its Clear runs. When adding a new Kernel_ type, add a line for it too,
            // or Clear never reaches it.
            Kernel_History.Clear();
            Kernel_BackgroundHistoryEvents.Clear();
            Kernel_SimpleDownload.Clear();
            Kernel_MediaCache.Clear();
            Kernel_BackgroundEventsFactory.Clear();
            Kernel_PlayerEventsManager.Clear();
            Kernel_NmuUserOperationFactory.Clear();
            Kernel_RestoreModel.Clear();
            Kernel_TileFactory.Clear();
            Kernel_NoaInterface.Clear();
            Kernel_NavigationHost.Clear();
            // Concrete_ApplicationDispatcherService.Clear runs before
            // Kernel_ApplicationDispatcherService.Clear, two lines later. Every Concrete_ and
            // Kernel_ pair in this method keeps that order, with the Concrete_ call first.
            Concrete_ApplicationDispatcherService.Clear();
            Kernel_ApplicationState.Clear();
            Kernel_ApplicationDispatcherService.Clear();
            Kernel_Dispatcher.Clear();
            Kernel_OperatingSystemEnvironment.Clear();
            Kernel_ApplicationScopeProgressIndicator.Clear();
            Kernel_MusicClientLogger.Clear();
            Kernel_LyricsControlVm.Clear();
            Kernel_LocalPlaylistManager.Clear();
            // Concrete_ExceptionLog is cleared directly ahead of Kernel_ExceptionLog, following
            // the same Concrete_ then Kernel_ order used for every such pair here.
            Concrete_ExceptionLog.Clear();
            Kernel_ExceptionLog.Clear();
            Kernel_ExceptionView.Clear();
            Kernel_ClientLogSender.Clear();
            Kernel_Processor.Clear();
            // This run of calls covers the settings types, from
            // Kernel_EntertainmentServiceApiSettings down to Kernel_NokiaOpeAddCardSettings.
            // Further settings types, such as Kernel_StoreSettings and Kernel_ApplicationSettings,
            // appear farther down rather than in one block.
            Kernel_EntertainmentServiceApiSettings.Clear();
            Kernel_NokiaAnalyticsCollectorSettings.Clear();
            Kernel_NokiaAccountSettings.Clear();
            Kernel_VcdnSettings.Clear();
            Kernel_NokiaOpeSettings.Clear();
            Kernel_NokiaOpeAddCardSettings.Clear();
            Kernel_AnalyticsEngineProvider.Clear();
            Kernel_ErrorAlerter.Clear();
            Kernel_AnalyticsCollectorSettings.Clear();
            Kernel_NetPromoterScoreSettings.Clear();
            Kernel_NotificationsSettings.Clear();
            Kernel_SurveysSettings.Clear();
            Kernel_NetPromoterScoreTriggerModel.Clear();
            Kernel_FeedbackVersion.Clear();
            Kernel_NokiaAppLauncher.Clear();
            Kernel_StoreSettings.Clear();
            Kernel_ApplicationSettings.Clear();
            Kernel_VersionModel.Clear();
            Kernel_ZMedia.Clear();
            Kernel_DeviceEntitlements.Clear();
            Kernel_DeviceIdentifiers.Clear();
            Kernel_DeviceInfo.Clear();
            // Another Concrete_ and Kernel_ pair, cleared in the same order as the others.
            Concrete_NowPlayingModel.Clear();
            Kernel_NowPlayingModel.Clear();
            Kernel_PlayPosition.Clear();
            Kernel_FeatureInjection.Clear();
            Kernel_MusicClientFactory.Clear();
            Kernel_UpdateManager.Clear();
            Kernel_PlaylistProviderFactory.Clear();
            // For the culture types, Kernel_ChangeApplicationCulture sits between
            // Concrete_ApplicationCulture and Kernel_ApplicationCulture, so a pair's two calls
            // need not be adjacent. Only their relative order is kept.
            Concrete_ApplicationCulture.Clear();
            Kernel_ChangeApplicationCulture.Clear();
            Kernel_ApplicationCulture.Clear();
            Kernel_Serialiser.Clear();
            Kernel_PhoneTasks.Clear();
            Kernel_LiveTileManager.Clear();
            Kernel_UserIdleDetection.Clear();
            // Concrete_NavigationModel and Kernel_NavigationModel come before the more specific
            // navigation types that follow, from Kernel_NativeNavigation to
            // Kernel_SharableNavigation.
            Concrete_NavigationModel.Clear();
            Kernel_NavigationModel.Clear();
            Kernel_NativeNavigation.Clear();
            Kernel_MediaNavigation.Clear();
            Kernel_SearchNavigation.Clear();
            Kernel_GigFinderSearchNavigation.Clear();
            Kernel_StoreArtistNavigationModel.Clear();
            Kernel_SharableNavigation.Clear();
            Kernel_AnalyticsCollector.Clear();
            Kernel_MusicClientAnalytics.Clear();
            // The request types are each listed before their factory, as with
            // Kernel_HttpWebRequest before Kernel_HttpWebRequestFactory and
            // Kernel_BackgroundTransferService before Kernel_BackgroundTransferFactory.
            Kernel_HttpWebRequest.Clear();
            Kernel_HttpWebRequestFactory.Clear();
            Kernel_BackgroundTransferService.Clear();
            Kernel_BackgroundTransferFactory.Clear();
            Kernel_DeviceNetworkInformation.Clear();
            Kernel_RecentSearchFactory.Clear();
            Kernel_ArtistSearchSuggestions.Clear();
            Kernel_StoreSearchSuggestions.Clear();
            Kernel_MediaLibrary.Clear();
            Kernel_MediaHistory.Clear();
            // A further Concrete_ and Kernel_ pair, again with the Concrete_ call first.
            Concrete_PlayHistoryModel.Clear();
            Kernel_PlayHistoryModel.Clear();
            Kernel_AcquiredItem.Clear();
            Kernel_InitiatePlaybackModel.Clear();
            Kernel_LastPlayed.Clear();
            Kernel_BackgroundAudioPlayer.Clear();
            Kernel_ForegroundPreviewModel.Clear();
            Kernel_BackgroundPreviewModel.Clear();
            Kernel_PreviewModelFacade.Clear();
            Kernel_NokiaAccountProxy.Clear();
            // Kernel_BackgroundAuthorisationProvider is cleared between Concrete_SignInManager and
            // Kernel_SignInManager. That still keeps the pair's Concrete_ then Kernel_ order.
            Concrete_SignInManager.Clear();
            Kernel_BackgroundAuthorisationProvider.Clear();
            Kernel_SignInManager.Clear();
            Kernel_AuthHeaderDataProvider.Clear();
            Kernel_NmuActivation.Clear();
            Kernel_NmuSettings.Clear();
            Kernel_TermsOfService.Clear();
            Kernel_MessageBox.Clear();
            Kernel_ConfirmPurchaseMessageBox.Clear();
            Kernel_SsoIntegrationFactory.Clear();
            Kernel_OpeSettings.Clear();
            Kernel_Ope.Clear();
            Kernel_OpeUI.Clear();
            // The download pipeline calls run from Kernel_DownloadPipelineMasterListContextFactory
            // through Kernel_DownloadBtsProcessor. In this run the context factory comes before
            // Kernel_DownloadPipeline, and the payment types come after it.
            Kernel_DownloadPipelineMasterListContextFactory.Clear();
            Kernel_DownloadPipeline.Clear();
            Kernel_PaymentProcessor.Clear();
            Kernel_PaymentProvider.Clear();
            Kernel_OpePaymentProcessor.Clear();
            Kernel_DownloadBtsProcessor.Clear();
            Kernel_ArtworkProcessor.Clear();
            Kernel_ImageCachePipeline.Clear();
            Kernel_MediaItemFactory.Clear();
            Kernel_SubscriptionProcessor.Clear();
            Kernel_SubscriptionTemp.Clear();
            Kernel_SubscriptionPollingProvider.Clear();
            Kernel_PremiumConcurrencyManager.Clear();
            Kernel_PremiumLimitsMessager.Clear();
            Kernel_PreviewRadioImageProvider.Clear();
            Kernel_ArtistToImage.Clear();
            // The last Concrete_ and Kernel_ pair in the method, after which the geo-related
            // settings and permission types are cleared.
            Concrete_GeoProvider.Clear();
            Kernel_GeoProvider.Clear();
            Kernel_UserLocationPermission.Clear();
            Kernel_GeoProviderSettings.Clear();
            Kernel_SharedUserLocationPermission.Clear();
            Kernel_PanoramaTileModel.Clear();
            Kernel_PlayMeTileModel.Clear();
            Kernel_StoreTileModel.Clear();
            Kernel_GigTileModel.Clear();
            Kernel_GigsEnabledModel.Clear();
            Kernel_NotificationsEnabledModel.Clear();
            Kernel_PrivacySettings.Clear();
            Kernel_ThumbsEnabledModel.Clear();
            Kernel_RadioEnabled.Clear();
            // Kernel_RadioDataRepository is cleared before its provider,
            // Kernel_RadioDataRepositoryProvider, which matches the order used elsewhere of a type
            // ahead of its factory or provider.
            Kernel_RadioDataRepository.Clear();
            Kernel_RadioDataRepositoryProvider.Clear();
            Kernel_PlayerModel.Clear();
            Kernel_RecentRadioModel.Clear();
            Kernel_OfflineRadio.Clear();
            Kernel_OfflineRadioDataRequestSettings.Clear();
            Kernel_StreamingRadioDataRequestSettings.Clear();
            Kernel_RadioContextFactory.Clear();
            Kernel_Toaster.Clear();
            Kernel_ArtistRadioSeedModel.Clear();
            Kernel_RadioTileModel.Clear();
            Kernel_AppTileModel.Clear();
            Kernel_RadioDataContextFactory.Clear();
            Kernel_RadioDataChargesWarningModel.Clear();
            Kernel_ShouldShowStoreModel.Clear();
            Kernel_ProductPurchaseModel.Clear();
            Kernel_GigAppointmentModel.Clear();
            Kernel_TileRendererFactory.Clear();
            Kernel_UserEntitlements.Clear();
            Kernel_UserPreferences.Clear();
            Kernel_AudioQualityManager.Clear();
            Kernel_DeeplinkSupport.Clear();
            Kernel_FavouriteAlerter.Clear();
            Kernel_PanoramaModel.Clear();
            // From here to Kernel_ArtistTweetsListViewModel, the calls match, one for one, the
            // view models that ViewModelLocator returns through Get(0). The locator lists them in
            // the same order.
            Kernel_LocationSettingsViewModel.Clear();
            Kernel_ScanViewModel.Clear();
            Kernel_AutoRefreshSettingsViewModel.Clear();
            Kernel_LandingViewModel.Clear();
            Kernel_PremiumDetailsViewModel.Clear();
            Kernel_PremiumViewModel.Clear();
            Kernel_PrivacySettingsViewModel.Clear();
            Kernel_RedeemVoucherViewModel.Clear();
            Kernel_VoucherRedeemedViewModel.Clear();
            Kernel_SettingsViewModel.Clear();
            Kernel_UserSettingsViewModel.Clear();
            Kernel_AudioSettingsViewModel.Clear();
            Kernel_FavouritesSettingsViewModel.Clear();
            Kernel_PlayerViewModel.Clear();
            Kernel_StoreMainViewModel.Clear();
            Kernel_MyMusicPlaylistViewModel.Clear();
            Kernel_RadioMixesViewModel.Clear();
            Kernel_RadioOfflineViewModel.Clear();
            Kernel_RadioDrilldownViewModel.Clear();
            Kernel_MyMusicArtistViewModel.Clear();
            Kernel_MainViewModel.Clear();
            Kernel_SelectArtistsFtuViewModel.Clear();
            Kernel_FirstTimeUseMixesViewModel.Clear();
            Kernel_MyMusicViewModel.Clear();
            Kernel_MyMusicGenreViewModel.Clear();
            Kernel_SearchResultsViewModel.Clear();
            Kernel_AboutViewModel.Clear();
            Kernel_LicencesViewModel.Clear();
            Kernel_GigFinderViewModel.Clear();
            Kernel_GigFinderSearchViewModel.Clear();
            Kernel_GigFinderEventDrilldownViewModel.Clear();
            Kernel_GigFinderArtistDrilldownViewModel.Clear();
            Kernel_GigFinderVenueDrilldownViewModel.Clear();
            Kernel_DownloadManagerViewModel.Clear();
            Kernel_PlayerHistoryViewModel.Clear();
            Kernel_ShareViewModel.Clear();
            Kernel_DiagnosticsViewModel.Clear();
            Kernel_StoreArtistDrilldownViewModel.Clear();
            Kernel_StoreGenreDrilldownViewModel.Clear();
            Kernel_StoreProductDrilldownViewModel.Clear();
            Kernel_ArtistImageGalleryViewModel.Clear();
            Kernel_ArtistBiographyViewModel.Clear();
            Kernel_FirstTimeUseViewModel.Clear();
            Kernel_ArtistSearchViewModel.Clear();
            Kernel_ArtistRadioViewModel.Clear();
            Kernel_MyMusicAlbumViewModel.Clear();
            Kernel_ArtistTweetsListViewModel.Clear();
            // Kernel_MoreInfoModel sits among the view model calls, but ViewModelLocator has no
            // property for it.
            Kernel_MoreInfoModel.Clear();
            // Kernel_LiveTileNotificationViewModel and Kernel_FavouriteButtonViewModel are the
            // locator's next two properties. The locator's final two, Kernel_InboxViewModel and
            // Kernel_ArtistSelectorViewModel, follow a few lines below.
            Kernel_LiveTileNotificationViewModel.Clear();
            Kernel_FavouriteButtonViewModel.Clear();
            Kernel_PushNotifications.Clear();
            Kernel_ResponseErrorHandler.Clear();
            Kernel_FastResumeHandler.Clear();
            // These two calls cover the last properties ViewModelLocator exposes, which completes
            // the view model types that the locator depends on.
            Kernel_InboxViewModel.Clear();
            Kernel_ArtistSelectorViewModel.Clear();
            Kernel_ArtistSelectorResultModel.Clear();
            Kernel_FMRadioProxy.Clear();
            Kernel_LiveTileNotificationPromptSettings.Clear();
            // The favourite-related calls, from Kernel_ClientSharedSettingsProvider to
            // Kernel_FavouriteArtistImageModel, are interleaved with data context, share and
            // library scanning types rather than grouped together.
            Kernel_ClientSharedSettingsProvider.Clear();
            Kernel_FavouriteStorageProvider.Clear();
            Kernel_FavouriteDataRepository.Clear();
            Kernel_CommonDataContext.Clear();
            Kernel_MixShareFactory.Clear();
            Kernel_TasteProfile.Clear();
            Kernel_MediaLibraryScanner.Clear();
            Kernel_FavouriteArtistImageModel.Clear();
            Kernel_UserEventFactory.Clear();
            Kernel_SurveyManager.Clear();
            Kernel_ImageProcessor.Clear();
            // The playlist and station providers are cleared next. Kernel_LocalPlaylistProvider
            // comes here, well after Kernel_LocalPlaylistManager near the top of the method.
            Kernel_RadioPlaylistProvider.Clear();
            Kernel_NoTrackPlaylistProvider.Clear();
            Kernel_PreviewStationProvider.Clear();
            Kernel_GarvaToStationProvider.Clear();
            Kernel_LocalPlaylistProvider.Clear();
            Kernel_RadioRules.Clear();
            Kernel_HighQualityModel.Clear();
            Kernel_MusicAndVideoModel.Clear();
            Kernel_AnalyticsSettings.Clear();
            // The final two calls. If either of them throws, the caller sees the exception only
            // after every earlier Clear has already run.
            Kernel_UserHistoryNavigating.Clear();
            Kernel_UserHistoryDownloading.Clear();
        }
    }
}

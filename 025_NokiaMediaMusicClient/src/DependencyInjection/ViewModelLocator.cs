namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.ViewModels;
    using Nokia.Media.MusicClient.ViewModels.Settings;
    using Nokia.Media.MusicClient.ViewModels.Favourites;
    using Nokia.Media.MusicClient.ViewModels.FTU;
    using Nokia.Media.MusicClient.ViewModels.GigFinder;
    using Nokia.Media.MusicClient.ViewModels.Store;
    using Nokia.Media.MusicClient.ViewModels.Player;
    using Nokia.Media.MusicClient.ViewModels.MyMusic;
    using Nokia.Media.MusicClient.ViewModels.Notifications;
    using Nokia.Media.MusicClient.ViewModels.PlayerHistory;
    using Nokia.Media.MusicClient.ViewModels.Premium;
    using Nokia.Media.MusicClient.ViewModels.DownloadManager;
    using Nokia.Media.MusicClient.ViewModels.Radio;
    using Nokia.Media.MusicClient.ViewModels.Share;
    using Nokia.Media.MusicClient.ViewModels.Inbox;

    /// <summary>
    /// Locator for the application's view models
    /// </summary>
    [CoverageExcludeAttribute]
    public static class ViewModelLocator
    {
        /// <summary>
        /// Gets the location settings view model.
        /// </summary>
        public static LocationSettingsViewModel LocationSettingsViewModel
        {
            // The locator keeps no state of its own. Each property hands the request to its
            // matching Kernel_ type and calls Get with the same argument, 0. Whatever that call
            // returns is what the bound page receives, so this class adds no caching, creation or
            // null handling.
            get { return Kernel_LocationSettingsViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the scan view model.
        /// </summary>
        public static ScanViewModel ScanViewModel
        {
            get { return Kernel_ScanViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the autorefresh settings view model.
        /// </summary>
        public static AutoRefreshSettingsViewModel AutoRefreshSettingsViewModel
        {
            get { return Kernel_AutoRefreshSettingsViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the landing view model.
        /// </summary>
        public static LandingViewModel LandingViewModel
        {
            get { return Kernel_LandingViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the premium details view model.
        /// </summary>
        public static PremiumDetailsViewModel PremiumDetailsViewModel
        {
            get { return Kernel_PremiumDetailsViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the premium view model.
        /// </summary>
        public static ViewModels.Premium.PremiumViewModel PremiumViewModel
        {
            // The type is written with its namespace so it resolves to the Premium type. A bare
            // name could become ambiguous if another imported namespace declares a type with the
            // same name.
            get { return Kernel_PremiumViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the privacy settings view model.
        /// </summary>
        public static PrivacySettingsViewModel PrivacySettingsViewModel
        {
            get { return Kernel_PrivacySettingsViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the redeem voucher view model.
        /// </summary>
        public static RedeemVoucherViewModel RedeemVoucherViewModel
        {
            get { return Kernel_RedeemVoucherViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the voucher redeemed view model.
        /// </summary>
        public static VoucherRedeemedViewModel VoucherRedeemedViewModel
        {
            get { return Kernel_VoucherRedeemedViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the settings view model.
        /// </summary>
        public static SettingsViewModel SettingsViewModel
        {
            get { return Kernel_SettingsViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the user settings view model.
        /// </summary>
        public static UserSettingsViewModel UserSettingsViewModel
        {
            get { return Kernel_UserSettingsViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the audio settings view model.
        /// </summary>
        public static AudioSettingsViewModel AudioSettingsViewModel
        {
            get { return Kernel_AudioSettingsViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the favourites settings view model.
        /// </summary>
        public static FavouritesSettingsViewModel FavouritesSettingsViewModel
        {
            get { return Kernel_FavouritesSettingsViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the player view model.
        /// </summary>
        public static PlayerViewModel PlayerViewModel
        {
            // The player view model is cleared in KernelCleardown.Clear along with the other view
            // models. So a page that reads this property after a reset goes through the Kernel_
            // type again, rather than through anything held here.
            get { return Kernel_PlayerViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the store main view model.
        /// </summary>
        public static StoreMainViewModel StoreMainViewModel
        {
            get { return Kernel_StoreMainViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the my music playlist view model.
        /// </summary>
        public static MyMusicPlaylistViewModel MyMusicPlaylistViewModel
        {
            get { return Kernel_MyMusicPlaylistViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the radio mixes view model.
        /// </summary>
        public static RadioMixesViewModel RadioMixesViewModel
        {
            get { return Kernel_RadioMixesViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the radio offline view model.
        /// </summary>
        public static RadioOfflineViewModel RadioOfflineViewModel
        {
            get { return Kernel_RadioOfflineViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the radio drilldown view model.
        /// </summary>
        public static RadioDrilldownViewModel RadioDrilldownViewModel
        {
            get { return Kernel_RadioDrilldownViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the my music artist view model.
        /// </summary>
        public static MyMusicArtistViewModel MyMusicArtistViewModel
        {
            get { return Kernel_MyMusicArtistViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the main view model.
        /// </summary>
        public static MainViewModel MainViewModel
        {
            // Pages read these static properties, so the locator holds no reference to any view
            // model. Reading a property again after KernelCleardown.Clear goes back to the same
            // Kernel_ type, with no copy kept in this class.
            get { return Kernel_MainViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the select artists FTU view model.
        /// </summary>
        public static SelectArtistsFtuViewModel SelectArtistsFtuViewModel
        {
            get { return Kernel_SelectArtistsFtuViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the FTU Mixes view model
        /// </summary>
        public static FirstTimeUseMixesViewModel FirstTimeUseMixesViewModel
        {
            get { return Kernel_FirstTimeUseMixesViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the my music view model.
        /// </summary>
        public static MyMusicViewModel MyMusicViewModel
        {
            get { return Kernel_MyMusicViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the my music genre view model.
        /// </summary>
        public static MyMusicGenreViewModel MyMusicGenreViewModel
        {
            get { return Kernel_MyMusicGenreViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the search results view model.
        /// </summary>
        public static SearchResultsViewModel SearchResultsViewModel
        {
            get { return Kernel_SearchResultsViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the about view model.
        /// </summary>
        public static AboutViewModel AboutViewModel
        {
            get { return Kernel_AboutViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the licences view model.
        /// </summary>
        public static LicencesViewModel LicencesViewModel
        {
            get { return Kernel_LicencesViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the gig finder view model.
        /// </summary>
        public static GigFinderViewModel GigFinderViewModel
        {
            get { return Kernel_GigFinderViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the gig finder search view model.
        /// </summary>
        public static GigFinderSearchViewModel GigFinderSearchViewModel
        {
            get { return Kernel_GigFinderSearchViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the gig finder event drilldown view model.
        /// </summary>
        public static GigFinderEventDrilldownViewModel GigFinderEventDrilldownViewModel
        {
            get { return Kernel_GigFinderEventDrilldownViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the gig finder artist drilldown view model.
        /// </summary>
        public static GigFinderArtistDrilldownViewModel GigFinderArtistDrilldownViewModel
        {
            get { return Kernel_GigFinderArtistDrilldownViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the gig finder venue drilldown view model.
        /// </summary>
        public static GigFinderVenueDrilldownViewModel GigFinderVenueDrilldownViewModel
        {
            get { return Kernel_GigFinderVenueDrilldownViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the download manager view model.
        /// </summary>
        public static DownloadManagerViewModel DownloadManagerViewModel
        {
            get { return Kernel_DownloadManagerViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the player history view model.
        /// </summary>
        public static PlayerHistoryViewModel PlayerHistoryViewModel
        {
            get { return Kernel_PlayerHistoryViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the share view model.
        /// </summary>
        public static ShareViewModel ShareViewModel
        {
            get { return Kernel_ShareViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the diagnostics view model.
        /// </summary>
        public static DiagnosticsViewModel DiagnosticsViewModel
        {
            get { return Kernel_DiagnosticsViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the store artist drilldown view model.
        /// </summary>
        public static StoreArtistDrilldownViewModel StoreArtistDrilldownViewModel
        {
            get
            {
                // This is the same Get(0) call as in the other properties, split across two lines.
                // The argument does not differ from the rest.
                return Kernel_StoreArtistDrilldownViewModel.Get
                    (0);
            }
        }

        /// <summary>
        /// Gets the store genre drilldown view model.
        /// </summary>
        public static StoreGenreDrilldownViewModel StoreGenreDrilldownViewModel
        {
            get
            {
                // This is the same Get(0) call as in the other properties, split across two lines.
                return Kernel_StoreGenreDrilldownViewModel.Get
                    (0);
            }
        }

        /// <summary>
        /// Gets the store product drilldown view model.
        /// </summary>
        public static StoreProductDrilldownViewModel StoreProductDrilldownViewModel
        {
            get { return Kernel_StoreProductDrilldownViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the artist image gallery view model.
        /// </summary>
        public static ArtistImageGalleryViewModel ArtistImageGalleryViewModel
        {
            get { return Kernel_ArtistImageGalleryViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the artist biography view model (artist info tab).
        /// </summary>
        public static ArtistBiographyViewModel ArtistBiographyViewModel
        {
            get { return Kernel_ArtistBiographyViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the first time user experience view model.
        /// </summary>
        public static FirstTimeUseViewModel FirstTimeUseViewModel
        {
            get { return Kernel_FirstTimeUseViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the artist search view model.
        /// </summary>
        public static ArtistSearchViewModel ArtistSearchViewModel
        {
            get { return Kernel_ArtistSearchViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the artist radio view model.
        /// </summary>
        public static ArtistRadioViewModel ArtistRadioViewModel
        {
            get { return Kernel_ArtistRadioViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the my music album view model.
        /// </summary>
        public static MyMusicAlbumViewModel MyMusicAlbumViewModel
        {
            get { return Kernel_MyMusicAlbumViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the artists tweets list view model.
        /// </summary>
        public static ArtistTweetsListViewModel ArtistTweetsListViewModel
        {
            get { return Kernel_ArtistTweetsListViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the live tile notification destination view model.
        /// </summary>
        public static LiveTileNotificationViewModel LiveTileNotificationViewModel
        {
            get { return Kernel_LiveTileNotificationViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the favourite button view model.
        /// </summary>
        public static FavouriteButtonViewModel FavouriteButtonViewModel
        {
            get { return Kernel_FavouriteButtonViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the inbox view model
        /// </summary>
        public static InboxViewModel InboxViewModel
        {
            get { return Kernel_InboxViewModel.Get(0); }
        }

        /// <summary>
        /// Gets the artist selector view model
        /// </summary>
        public static ArtistSelectorViewModel ArtistSelectorViewModel
        {
            // The last view model property. Its Clear call is also among the last in
            // KernelCleardown.Clear, next to Kernel_ArtistSelectorResultModel.
            get { return Kernel_ArtistSelectorViewModel.Get(0); }
        }
    }
}

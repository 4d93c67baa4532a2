/*
 * Lazily builds and caches one shared instance per service, each behind a static class whose Get
 * returns the cached object or creates it, stores it and, where it has dependencies, fills them
 * from other classes' Get calls. Storing the new object before setting its properties means a
 * chain of Get calls that comes back to a class still being built receives the stored, partly
 * filled object instead of recursing without end. Clear drops the cached object so the next Get
 * resolves it again, and Rebind puts any given object in its place. The two playlist factory
 * interfaces share one concrete object through Concrete_PlaylistProviderFactory.
 */
namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    using Nokia.Music.Features.Data;
    using Nokia.Music.Features.Player;
    using Nokia.Music.Features.Playlists;
    using Nokia.Entertainment.Music.Client.Models.Player;
    using Nokia.Entertainment.Music.Client.Models.Radio;
    using Nokia.Entertainment.Music.Client.Models.Download;
    using Nokia.Entertainment.Music.Client.Models.FTU;
    using Nokia.Entertainment.Music.Client.Models.Inbox;
    using Nokia.Entertainment.Music.Client.Models.Radio.Offline;
    using Nokia.Entertainment.Music.Client.ViewModels;
    using Nokia.Entertainment.Music.Client.ViewModels.Lyrics;
    using Nokia.Entertainment.Music.Client.Views;
    

    [CoverageExclude]
    internal static class Concrete_PlaylistProviderFactory
    {
        private static Nokia.Entertainment.Music.Client.Models.Player.PlaylistProviderFactory _PlaylistProviderFactory;
        
        internal static Nokia.Entertainment.Music.Client.Models.Player.PlaylistProviderFactory Get()
        {
            // A null field means either not built yet or cleared; there is no separate flag, so
            // rebinding to null also forces a fresh build on the next Get.
            if (_PlaylistProviderFactory != null)
            {
                return _PlaylistProviderFactory;
            }
            Nokia.Entertainment.Music.Client.Models.Player.PlaylistProviderFactory fresh = new Nokia.Entertainment.Music.Client.Models.Player.PlaylistProviderFactory();
            _PlaylistProviderFactory = fresh;
			fresh.RadioDataContext = Kernel_RadioDataContext.Get();
			fresh.ArtistImageProvider = Kernel_ArtistImageProvider.Get();
			fresh.AudioQualityManager = Kernel_AudioQualityManager.Get();
            return _PlaylistProviderFactory;
        }
        
        /// <summary>
        /// Clearing here leaves Kernel_PlaylistProviderFactory and
        /// Kernel_TabletPlaylistProviderFactory holding the old object until their own fields are
        /// cleared too.
        /// </summary>
        internal static void Clear()
        {
            _PlaylistProviderFactory = null;
        }
        
        /// <summary>
        /// A rebound object reaches the two interface classes only when they next build, that is,
        /// when their own field is null.
        /// </summary>
        internal static void Rebind(Nokia.Entertainment.Music.Client.Models.Player.PlaylistProviderFactory value)
        {
            _PlaylistProviderFactory = value;
        }
    }
    
    [CoverageExclude]
    internal static class Kernel_PlaylistProviderFactory
    {
        private static Nokia.Music.Features.Playlists.IPlaylistProviderBuilder _PlaylistProviderFactory;
        
        internal static Nokia.Music.Features.Playlists.IPlaylistProviderBuilder Get()
        {
            if (_PlaylistProviderFactory != null)
            {
                return _PlaylistProviderFactory;
            }
            // Takes the shared concrete instance instead of constructing one, so this interface
            // and ITabletPlaylistProviderFactory resolve to the same object unless one of them is
            // rebound.
            Nokia.Entertainment.Music.Client.Models.Player.PlaylistProviderFactory fresh = Concrete_PlaylistProviderFactory.Get();
            _PlaylistProviderFactory = fresh;
            return fresh;
        }
        
        internal static void Clear()
        {
            _PlaylistProviderFactory = null;
        }
        
        /// <summary>
        /// Replaces only the IPlaylistProviderBuilder binding; the tablet interface keeps returning
        /// the shared concrete instance.
        /// </summary>
        internal static void Rebind(Nokia.Music.Features.Playlists.IPlaylistProviderBuilder value)
        {
            _PlaylistProviderFactory = value;
        }
    }
    
    [CoverageExclude]
    internal static class Kernel_TabletPlaylistProviderFactory
    {
        private static Nokia.Entertainment.Music.Client.Models.Player.ITabletPlaylistProviderFactory _TabletPlaylistProviderFactory;
        
        internal static Nokia.Entertainment.Music.Client.Models.Player.ITabletPlaylistProviderFactory Get()
        {
            if (_TabletPlaylistProviderFactory != null)
            {
                return _TabletPlaylistProviderFactory;
            }
            // Same shared concrete instance as Kernel_PlaylistProviderFactory, cached separately
            // under the tablet interface.
            Nokia.Entertainment.Music.Client.Models.Player.PlaylistProviderFactory fresh = Concrete_PlaylistProviderFactory.Get();
            _TabletPlaylistProviderFactory = fresh;
            return fresh;
        }
        
        internal static void Clear()
        {
            _TabletPlaylistProviderFactory = null;
        }
        
        internal static void Rebind(Nokia.Entertainment.Music.Client.Models.Player.ITabletPlaylistProviderFactory value)
        {
            _TabletPlaylistProviderFactory = value;
        }
    }
    
    [CoverageExclude]
    internal static class Kernel_PlaybackResume
    {
        /// <summary>
        /// Typed as the concrete PlaybackResume while Get hands it out as IPlaybackResume, so
        /// Rebind accepts only that concrete type.
        /// </summary>
        private static Nokia.Music.Features.Player.PlaybackResume _PlaybackResume;
        
        internal static Nokia.Music.Features.Player.IPlaybackResume Get()
        {
            if (_PlaybackResume != null)
            {
                return _PlaybackResume;
            }
            // Built by PlaybackResumeProvider.Create with no properties set here; if Create
            // returns null, nothing is cached and every Get calls Create again.
            _PlaybackResume = new PlaybackResumeProvider().Create();
            return _PlaybackResume;
        }
        
        internal static void Clear()
        {
            _PlaybackResume = null;
        }
        
        internal static void Rebind(Nokia.Music.Features.Player.PlaybackResume value)
        {
            _PlaybackResume = value;
        }
    }
    
    [CoverageExclude]
    internal static class Kernel_CommonMusicDataContext
    {
        private static Nokia.Music.Features.Data.ICommonMusicDataContext _CommonMusicDataContext;
        
        internal static Nokia.Music.Features.Data.ICommonMusicDataContext Get()
        {
            if (_CommonMusicDataContext != null)
            {
                return _CommonMusicDataContext;
            }
            // Handed out as ICommonMusicDataContext; only its RadioDataContext is filled in after
            // caching.
            Nokia.Entertainment.Music.Client.Models.Radio.Data.CommonMusicDataContext fresh = new Nokia.Entertainment.Music.Client.Models.Radio.Data.CommonMusicDataContext();
            _CommonMusicDataContext = fresh;
            fresh.RadioDataContext = Kernel_RadioDataContext.Get();
            return _CommonMusicDataContext;
        }
        
        internal static void Clear()
        {
            _CommonMusicDataContext = null;
        }
        
        internal static void Rebind(Nokia.Music.Features.Data.ICommonMusicDataContext value)
        {
            _CommonMusicDataContext = value;
        }
    }
    
    [CoverageExclude]
    internal static class Kernel_DownloadOperationFactory
    {
        private static Nokia.Entertainment.Music.Client.Models.Download.IDownloadOperationFactory _DownloadOperationFactory;
        
        internal static Nokia.Entertainment.Music.Client.Models.Download.IDownloadOperationFactory Get()
        {
            if (_DownloadOperationFactory != null)
            {
                return _DownloadOperationFactory;
            }
            // Has no dependencies to inject, so caching and returning are the only steps.
            Nokia.Entertainment.Music.Client.Models.Download.DownloadOperationFactory fresh = new Nokia.Entertainment.Music.Client.Models.Download.DownloadOperationFactory();
            _DownloadOperationFactory = fresh;
            return _DownloadOperationFactory;
        }
        
        internal static void Clear()
        {
            _DownloadOperationFactory = null;
        }
        
        internal static void Rebind(Nokia.Entertainment.Music.Client.Models.Download.IDownloadOperationFactory value)
        {
            _DownloadOperationFactory = value;
        }
    }
    
    [CoverageExclude]
    internal static class Kernel_ApplicationLoader
    {
        private static IApplicationLoader _ApplicationLoader;
        
        internal static IApplicationLoader Get()
        {
            if (_ApplicationLoader != null)
            {
                return _ApplicationLoader;
            }
            ApplicationLoader fresh = new ApplicationLoader();
            _ApplicationLoader = fresh;
			// Thirty-four properties are set one by one in this order; if any of these Get calls
			// leads back to Kernel_ApplicationLoader.Get, that caller receives this loader with
			// only the properties above that point set.
			fresh.MusicAnalytics = Kernel_MusicAnalytics.Get();
			fresh.StationTileProvider = Kernel_StationTileProvider.Get();
			fresh.ErrorLogProcessor = Kernel_ErrorLogProcessor.Get();
			fresh.ApplicationConfiguration = Kernel_ApplicationConfiguration.Get();
			fresh.RadioDataContext = Kernel_RadioDataContext.Get();
			fresh.LocalMusicDataContext = Kernel_LocalMusicDataContext.Get();
			fresh.BackgroundTransferAgent = Kernel_BackgroundTransferAgent.Get();
			fresh.NotificationManager = Kernel_NotificationManager.Get();
			fresh.DeviceIdentifier = Kernel_DeviceIdentifier.Get();
			fresh.Player = Kernel_Player.Get();
			fresh.Account = Kernel_Account.Get();
			fresh.Subscription = Kernel_Subscription.Get();
			fresh.Navigation = Kernel_Navigation.Get();
			fresh.ExceptionLogger = Kernel_ExceptionLogger.Get();
			fresh.ApplicationSettingsTablet = Kernel_ApplicationSettingsTablet.Get();
			fresh.SettingsViewModel = Kernel_SettingsViewModel.Get();
			fresh.VisibilityModel = Kernel_VisibilityModel.Get();
			fresh.PlayPosition = Kernel_PlayPosition.Get();
			fresh.PlayTo = Kernel_PlayTo.Get();
			fresh.ApplicationProgress = Kernel_ApplicationProgress.Get();
			fresh.Dispatch = Kernel_Dispatcher.Get();
			fresh.FileLaunchHandler = Kernel_FileLaunchHandler.Get();
			fresh.MyMusicLibraryPopulation = Kernel_MyMusicLibraryPopulation.Get();
			fresh.OfflineRadioStationProvider = Kernel_OfflineRadioStationProvider.Get();
			fresh.FirstTimeUse = Kernel_FirstTimeUse.Get();
			fresh.MessageDialog = Kernel_MessageDialog.Get();
			fresh.Scrobbler = Kernel_Scrobbler.Get();
			fresh.LocationProvider = Kernel_LocationProvider.Get();
			fresh.ProtocolRedirector = Kernel_ProtocolRedirector.Get();
			fresh.OfflineFileStore = Kernel_OfflineFileStore.Get();
			fresh.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get();
			fresh.PlaybackResume = Kernel_PlaybackResume.Get();
			fresh.FavouriteChecker = Kernel_FavouriteChecker.Get();
			fresh.RadioHistory = Kernel_RadioHistory.Get();
            return _ApplicationLoader;
        }
        
        /// <summary>
        /// Only this cache is dropped; the services injected into the old loader stay cached in
        /// their own classes and are reused by the next build.
        /// </summary>
        internal static void Clear()
        {
            _ApplicationLoader = null;
        }
        
        internal static void Rebind(IApplicationLoader value)
        {
            _ApplicationLoader = value;
        }
    }
    
    [CoverageExclude]
    internal static class Kernel_OfflineFileStore
    {
        private static Nokia.Entertainment.Music.Client.Models.Radio.Offline.IOfflineFileStore _OfflineFileStore;
        
        internal static Nokia.Entertainment.Music.Client.Models.Radio.Offline.IOfflineFileStore Get()
        {
            if (_OfflineFileStore != null)
            {
                return _OfflineFileStore;
            }
            // The dispatcher is a constructor argument, so it is resolved before this store is
            // cached; only the crypto provider and radio data context are set after caching, where
            // a cycle back here would receive the stored object.
            Nokia.Entertainment.Music.Client.Models.Radio.Offline.OfflineFileStore fresh = new Nokia.Entertainment.Music.Client.Models.Radio.Offline.OfflineFileStore(Kernel_Dispatcher.Get());
            _OfflineFileStore = fresh;
			fresh.CryptoProvider = Kernel_CryptoProvider.Get();
			fresh.RadioDataContext = Kernel_RadioDataContext.Get();
            return _OfflineFileStore;
        }
        
        internal static void Clear()
        {
            _OfflineFileStore = null;
        }
        
        internal static void Rebind(Nokia.Entertainment.Music.Client.Models.Radio.Offline.IOfflineFileStore value)
        {
            _OfflineFileStore = value;
        }
    }
}

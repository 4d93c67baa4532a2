/*
 * Fills the MvvmCross IoC container with the app's services. An abstract base class uses
 * RegisterCommon to map each service interface to an implementation and a lifetime, and
 * RegisterForOffline to add the download and offline database services. Most entries are lazy
 * singletons or per-resolve types, so nothing is built, and their relative order does not matter,
 * until something resolves them. A few steps resolve services during registration itself, so those
 * services, and what their constructors need, must already be in the container at that point.
 * Services resolved but not registered here, such as IStringLoader, FirstPartyClientSettings,
 * IDeviceDetails and IDispatcher, must be registered before the factories that use them run.
 */
using Cirrious.CrossCore;
using Cirrious.CrossCore.IoC;
using GarvaTo.Features.Advertising;
using GarvaTo.Features.Cache;
using GarvaTo.Features.Cloud;
using GarvaTo.Features.Database;
using GarvaTo.Features.Database.RadioData;
using GarvaTo.Features.Download;
using GarvaTo.Features.Playlists;
using Nokia.Music.Internal.Authorization;
using Nokia.Music.Internal.Request;
using Nokia.Music.Private.Analytics;
using Nokia.Music.Private.Internal;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Settings;
using GarvaTo.Strings;
using Nokia.Music.Types;
using GarvaTo.ViewModels;
using GarvaTo.ViewModels.Create;
using GarvaTo.ViewModels.FTU;
using GarvaTo.ViewModels.Library;
using GarvaTo.ViewModels.Mixes;
using GarvaTo.ViewModels.Models.Factories;
using GarvaTo.ViewModels.Taste;
using GarvaTo.Features;
using GarvaTo.Features.Account;
using GarvaTo.Features.Account.Anon;
using GarvaTo.Features.Account.Authentication;
using GarvaTo.Features.Account.Concurrency;
using GarvaTo.Features.Account.SignInStates.Builder;
using GarvaTo.Features.Account.Subscriptions;
using GarvaTo.Features.Account.Taste;
using GarvaTo.Features.Analytics;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.Analytics.Collectors.Timers;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Diagnostics;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Home;
using GarvaTo.Features.Library;
using GarvaTo.Features.Mixes;
using GarvaTo.Navigation;
using GarvaTo.FTU;
using GarvaTo.Utilities;
using GarvaTo.Features.Offline;
using GarvaTo.Features.Playables;
using GarvaTo.Features.Player;
using GarvaTo.Features.Preferences;
using GarvaTo.Features.Protocol;
using GarvaTo.Features.Purchase;
using GarvaTo.Features.RadioData;
using GarvaTo.Features.Search;
using GarvaTo.Features.Sharing;
using GarvaTo.Features.Taste;
using GarvaTo.Features.TermsAndConditions;
using GarvaTo.Features.Upsell;
using GarvaTo.Features.UserHistory;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.NPS;
using GarvaTo.Features.Startup;
using GarvaTo.Features.Utilities.Timers;
using Nokia.Music;


namespace GarvaTo
{
    /// <summary>
    /// Base for a per-client registration set; it is built with a UserEventClientType that it only
    /// stores and exposes to subclasses through ClientType.
    /// </summary>
    public abstract class DependenciesRegister : IDependenciesRegister
    {
        private readonly UserEventClientType _clientType;
        protected UserEventClientType ClientType { get { return _clientType; } }

        /// <summary>
        /// Stores the client type once; it is read-only afterwards.
        /// </summary>
        protected DependenciesRegister(UserEventClientType clientType)
        {
            _clientType = clientType;
        }

        /// <summary>
        /// Registers the shared services. Order only matters around the steps that resolve
        /// immediately: IStringLoader at the start, the IBackgroundEventsBatcher check, and the
        /// ITimingCollectorFactory and IPlayer resolves after INpsLauncher. Resolving IPlayer there
        /// constructs PlayerModel and everything its constructor pulls in. Those services must be
        /// registered above that point or before this method runs, because the registrations after
        /// it are not yet visible to that construction.
        /// </summary>
        public virtual void RegisterCommon()
        {
            // Resolved immediately and stored on the static Translation.StringLoader, so
            // IStringLoader must be registered before this method is called or Mvx.Resolve throws.
            Translation.StringLoader = Mvx.Resolve<IStringLoader>();

            // The factory runs on the first resolve of IMusicClient, not here, so
            // IAuthHeaderDataProvider may be registered later. It attaches the auth header
            // provider to the resolved FirstPartyClientSettings and uses a container-supplied
            // IApiRequestHandler when one exists; otherwise it builds the default
            // ApiRequestHandler from a URI builder over the same settings and their user agent.
            Mvx.LazyConstructAndRegisterSingleton<IMusicClient>(() =>
                {
                    var firstPartyClientSettings = Mvx.Resolve<FirstPartyClientSettings>();
                    firstPartyClientSettings.AuthHeaderProvider = Mvx.Resolve<IAuthHeaderDataProvider>();
                    IApiRequestHandler requestHandler = Mvx.CanResolve<IApiRequestHandler>() ? Mvx.Resolve<IApiRequestHandler>() : new ApiRequestHandler(new ApiUriBuilderPrivate(firstPartyClientSettings), firstPartyClientSettings.UserAgent);

                    return new MusicClient(firstPartyClientSettings, requestHandler);
                });

            // AsInterfaces pairs the class with each interface it implements, and
            // RegisterAsLazySingleton points them all at one lazily built instance, so every
            // interface of AccountInfo resolves to the same object.
            new[] { typeof(AccountInfo) }.AsInterfaces().RegisterAsLazySingleton();

            new[] { typeof(CurrentStoreConfiguration) }.AsInterfaces().RegisterAsLazySingleton();

            new[] { typeof(Variants) }.AsInterfaces().RegisterAsLazySingleton();

            // RegisterType creates a fresh instance on every resolve, so each consumer gets its
            // own TimedEvent. LazyConstructAndRegisterSingleton, used below, builds one shared
            // instance on first resolve, with constructor arguments injected from the container.
            Mvx.RegisterType<ITimedEvent, TimedEvent>();

            Mvx.LazyConstructAndRegisterSingleton<IAudioAdTrackingController, AudioAdTrackingController>();
            Mvx.LazyConstructAndRegisterSingleton<IAdvertisingController, AdvertisingController>();
            Mvx.LazyConstructAndRegisterSingleton<ISubscriptionFreeTrial, SubscriptionFreeTrial>();
            Mvx.LazyConstructAndRegisterSingleton<IAccountUpdatedCleanup, AccountUpdatedCleanup>();
            Mvx.LazyConstructAndRegisterSingleton<IUserConcurrency, UserConcurrency>();
            Mvx.RegisterType<IAnonAccountModel, AnonAccountModel>();
            Mvx.RegisterType<ILanguageSelectionModel, LanguageSelectionModel>();
            Mvx.RegisterType<ISkipLimitModel, SkipLimitModel>();
            Mvx.LazyConstructAndRegisterSingleton<IUpsellService, UpsellService>();
            Mvx.LazyConstructAndRegisterSingleton<ISubscriptionRedirectService, SubscriptionRedirectServiceViewModel>();
            Mvx.RegisterType<IOnDemandConfiguration, OnDemandConfiguration>();
            Mvx.LazyConstructAndRegisterSingleton<IPlaylistProviderFactory, PlaylistProviderFactory>();
            Mvx.RegisterType<IPlayableFactory, PlayableFactory>();
            Mvx.RegisterType<ISuggestionsEngine, SuggestionsEngine>();
            Mvx.LazyConstructAndRegisterSingleton<ISharingLinkModel, SharingLinkModel>();
            Mvx.RegisterType<IClientVersion, ClientVersion>();
            Mvx.RegisterType<IErrorLogProcessor, ErrorLogProcessor>();
            Mvx.RegisterType<IPlayableRestore, PlayableRestore>();
            Mvx.RegisterType<IShareEnabledModel, ShareEnabledModel>();
            Mvx.LazyConstructAndRegisterSingleton<INetPromoterScoreService, NetPromoterScoreService>();

            new[] { typeof(TasteProfile) }.AsInterfaces().RegisterAsLazySingleton();
            Mvx.LazyConstructAndRegisterSingleton<IFavouritiZer, FavouritiZer>();
            Mvx.RegisterType<IFavouritesViewModel, FavouritesViewModel>();
            Mvx.RegisterType<IRandom, RandomGenerator>();
            Mvx.RegisterType<IRandomFactory, RandomFactory>();
            Mvx.RegisterType<IArtistInformation, ArtistInformation>();
            Mvx.RegisterType<IAdvertService, AdvertService>();
            Mvx.RegisterType<IAlcPurchaseModel, AlcPurchaseModel>();
            Mvx.RegisterType<IOfflineQueueBuilder, OfflineQueueBuilder>();

            Mvx.RegisterType<IUrlDecoder, UrlDecoder>();
            Mvx.RegisterType<IProtocolHandler, ProtocolHandler>();
            Mvx.RegisterType<IDeepLinkNavigation, DeepLinkNavigation>();
            Mvx.RegisterType<IEnhancedLoggingLogSender, EnhancedLoggingLogSender>();
            Mvx.RegisterType<IMixGroupsModel, MixGroupsModel>();
            Mvx.RegisterType<ICooldownTimer, CooldownTimer>();

            Mvx.LazyConstructAndRegisterSingleton<IAppSessionEventTrigger, AppSessionEventTrigger>();
            new[] { typeof(Subscriptions) }.AsInterfaces().RegisterAsLazySingleton();
            new[] { typeof(PaymentProviders) }.AsInterfaces().RegisterAsLazySingleton();

            // Built by a hand-written factory because the last constructor argument is a bool
            // literal, false, which the container would not supply; FtuModel below is registered
            // the same way with true.
            Mvx.LazyConstructAndRegisterSingleton<IUserConfig>(() => new UserConfig(
                Mvx.Resolve<IMusicClient>(),
                Mvx.Resolve<IDeviceDetails>(),
                Mvx.Resolve<IChangeStoreConfiguration>(),
                Mvx.Resolve<IClientSettings>(),
                Mvx.Resolve<IDispatcher>(),
                Mvx.Resolve<ISetTasteProfile>(),
                Mvx.Resolve<ISetVariants>(),
                Mvx.Resolve<ISetSubscriptions>(),
                Mvx.Resolve<ISetPaymentProviders>(),
                Mvx.Resolve<ISerialiser>(),
                Mvx.Resolve<IAppSessionEventTrigger>(),
                false));

            // Resolved lazily, so IUserConfig, IAccount, IHomescreenModel and IPaymentProviders,
            // registered elsewhere in this method, only need to be in the container by the first
            // resolve of ISubscriptionManager.
            Mvx.LazyConstructAndRegisterSingleton<ISubscriptionManager>(() => new SubscriptionManager(
                Mvx.Resolve<ISubscriptions>(),
                Mvx.Resolve<ISubscriptionPurchaseModel>(),                
                Mvx.Resolve<ISubscriptionFreeTrial>(),
                Mvx.Resolve<IClientDetails>(),
                Mvx.Resolve<IClientSettings>(),
                Mvx.Resolve<IDeviceDetails>(),
                Mvx.Resolve<IUserConfig>(),
                Mvx.Resolve<IMessageBoxDisplayer>(),
                Mvx.Resolve<IAccount>(),
                Mvx.Resolve<IApplicationSettings>(),
                Mvx.Resolve<IHomescreenModel>(),
                Mvx.Resolve<IPaymentProviders>()));

            Mvx.LazyConstructAndRegisterSingleton<IXamarinInsights, XamarinInsights>();
            Mvx.LazyConstructAndRegisterSingleton<IEnhancedLoggingConfiguration, EnhancedLoggingConfiguration>();
            Mvx.LazyConstructAndRegisterSingleton<IEnhancedLogging>(() =>
                new EnhancedLogging(
                Mvx.Resolve<IEnhancedLoggingConfiguration>(),
                Mvx.Resolve<IAccount>(),
                Mvx.Resolve<IDeviceDetails>(),
                Mvx.Resolve<IVariants>()));

            Mvx.LazyConstructAndRegisterSingleton<IMixesModel, MixesModel>();
            Mvx.LazyConstructAndRegisterSingleton<ITermsPrivacyModel, TermsPrivacyModel>();
            Mvx.LazyConstructAndRegisterSingleton<BackgroundArtworkViewModel, BackgroundArtworkViewModel>();
            Mvx.LazyConstructAndRegisterSingleton<IArtistSeedsModel, ArtistSeedsViewModel>();

            Mvx.LazyConstructAndRegisterSingleton<IApplicationSettings, ApplicationSettings>();
            Mvx.LazyConstructAndRegisterSingleton<IAnalyticsSettings, AnalyticsSettings>();

            Mvx.LazyConstructAndRegisterSingleton<IErrorLogStore, ErrorLogStore>();

            Mvx.LazyConstructAndRegisterSingleton<IInitiatePlayback, InitiatePlaybackModel>();
            Mvx.LazyConstructAndRegisterSingleton<IDeepLinkActionFactory, DeepLinkActionFactory>();
            Mvx.LazyConstructAndRegisterSingleton<IClock, Clock>();

            // RegisterSingleton with a factory keeps one FtuModel for the whole container, built
            // from the listed services.
            Mvx.RegisterSingleton<IFtuModel>(
                () =>
                new FtuModel(
                Mvx.Resolve<IMusicClient>(),
                Mvx.Resolve<IDispatcher>(),
                Mvx.Resolve<ISerialiser>(),
                Mvx.Resolve<IDeviceDetails>(),
                Mvx.Resolve<IChangeStoreConfiguration>(),
                Mvx.Resolve<IClientSettings>(),
                Mvx.Resolve<IClientDetails>(),
                true));

            Mvx.LazyConstructAndRegisterSingleton<IAuthenticationEngine, AuthenticationEngine>();

            Mvx.LazyConstructAndRegisterSingleton<ISignInStateBuilder, SignInStateBuilder>();

            Mvx.LazyConstructAndRegisterSingleton<IUserSubscriptionsOfflineCache, NullUserSubscriptionsOfflineCache>();
            Mvx.LazyConstructAndRegisterSingleton<IAccount, Account>();
            Mvx.LazyConstructAndRegisterSingleton<IOfflineMixesModel, OfflineMixesModel>();
            Mvx.LazyConstructAndRegisterSingleton<IPlayerTimer, PlayerTimer>();
            Mvx.LazyConstructAndRegisterSingleton<IPlayer, PlayerModel>();
            Mvx.LazyConstructAndRegisterSingleton<ISoundQualitySelector, SoundQualitySelector>();

            // Registered per resolve, so each resolve reads PlayerDetails from the shared IPlayer
            // at that moment, building PlayerModel first if it has not been built yet.
            Mvx.RegisterType<IPlayerDetails>(() => Mvx.Resolve<IPlayer>().PlayerDetails);

            // The background batcher is looked up once, while RegisterCommon runs, and captured by
            // the AnalyticsBatcher factory below. It stays null when none is registered yet, and a
            // registration made after this point is not picked up by that batcher.
            IBackgroundEventsBatcher backgroundBatcher = null;
            if (Mvx.CanResolve<IBackgroundEventsBatcher>())
            {
                backgroundBatcher = Mvx.Resolve<IBackgroundEventsBatcher>();
            }

            Mvx.LazyConstructAndRegisterSingleton<IAnalyticsProperties, AnalyticsProperties>();

            // The factory receives the captured batcher, which can be null, instead of resolving
            // it itself; IMusicClient, ISerialiser and IDeviceDetails are resolved when the
            // factory runs.
            Mvx.RegisterSingleton<IAnalyticsBatcher>(() => new AnalyticsBatcher(
                Mvx.Resolve<IMusicClient>(),
                Mvx.Resolve<ISerialiser>(),
                Mvx.Resolve<IDeviceDetails>(),
                backgroundBatcher));

            Mvx.LazyConstructAndRegisterSingleton<IPlaybackAnalyticsCollector, PlaybackAnalyticsCollector>();
            Mvx.LazyConstructAndRegisterSingleton<IAnalyticsEngine, AnalyticsEngine>();
            Mvx.LazyConstructAndRegisterSingleton<INavigationCurrentPage, NavigationCurrentPage>();
            Mvx.LazyConstructAndRegisterSingleton<INavigationAnalyticsCollector, NavigationAnalyticsCollector>();
            Mvx.LazyConstructAndRegisterSingleton<IDownloadAnalyticsCollector, DownloadAnalyticsCollector>();
            Mvx.LazyConstructAndRegisterSingleton<IAppStartAnalyticsCollector, AppStartAnalyticsCollector>();
            Mvx.LazyConstructAndRegisterSingleton<INPSAnalyticsCollector, NPSAnalyticsCollector>();
            Mvx.LazyConstructAndRegisterSingleton<ITimingCollectorFactory, TimingCollectorFactory>();
            Mvx.LazyConstructAndRegisterSingleton<IAdvertService, AdvertService>();
            Mvx.LazyConstructAndRegisterSingleton<IMixShareAnalyticsCollector, MixShareAnalyticsCollector>();
            Mvx.RegisterType<IAdAnalyticsCollector, AdAnalyticsCollector>();
            // Registered against its own concrete type, per resolve, so each request gets a new
            // ArtistSelectionViewModel, whereas BackgroundArtworkViewModel above is one shared
            // instance.
            Mvx.RegisterType<ArtistSelectionViewModel, ArtistSelectionViewModel>();
            Mvx.LazyConstructAndRegisterSingleton<IArtistMixImageManager, ArtistMixImageManager>();
            
            // IocConstruct builds a fresh LibraryDatabaseInitializer with its dependencies
            // injected, without registering it, and hands it to the data context when
            // ILibraryDataContext is first resolved.
            Mvx.LazyConstructAndRegisterSingleton<ILibraryDataContext>(() => new LibraryDataContext(Mvx.IocConstruct<LibraryDatabaseInitializer>()));
            Mvx.LazyConstructAndRegisterSingleton<IMediaManager, MediaManager>();            
            Mvx.LazyConstructAndRegisterSingleton<IPlayerHintBubble, PlayerHintBubble>();
            Mvx.LazyConstructAndRegisterSingleton<ILibraryViewDefaultTab, LibraryViewDefaultTab>();
            Mvx.LazyConstructAndRegisterSingleton<ICreateViewDefaultTab, CreateViewDefaultTab>();
            Mvx.LazyConstructAndRegisterSingleton<INpsLauncher, NpsLauncher>();

            // Using an event on the player impacts performance and puts bad data in the analytics.
            // As a result, the ITimingCollectorFactory now directly references the IPlayer.  Be 
            // VERY CAREFUL CHANGING THIS!!
            Mvx.Resolve<ITimingCollectorFactory>().Player = Mvx.Resolve<IPlayer>();

            Mvx.LazyConstructAndRegisterSingleton<IOnDemandPlaylistProductCache, OnDemandPlaylistProductCache>();
            Mvx.LazyConstructAndRegisterSingleton<IPlaylister, Playlister>();
            Mvx.LazyConstructAndRegisterSingleton<IPlaylistSynchronizer, PlaylistSynchronizer>();
            Mvx.LazyConstructAndRegisterSingleton<IHomescreenModel, HomescreenModel>();

            Mvx.LazyConstructAndRegisterSingleton<ILibrarian, Librarian>();
            Mvx.LazyConstructAndRegisterSingleton<ILibrary, SongLibrary>();
            Mvx.LazyConstructAndRegisterSingleton<ICloudManager, CloudManager>();
            Mvx.LazyConstructAndRegisterSingleton<ILibrarianDownloadingSongListener, LibrarianDownloadingSongListener>();
            Mvx.LazyConstructAndRegisterSingleton<ILibrarianDownloadingAlbumListener, LibrarianDownloadingAlbumListener>();            
            Mvx.LazyConstructAndRegisterSingleton<ITermsAndConditionsManager, TermsAndConditionsManager>();
            Mvx.LazyConstructAndRegisterSingleton<IPlaylistHelper, PlaylistHelper>();
        }

        /// <summary>
        /// Register any components that are dependent on offline support being enabled
        /// </summary>
        public virtual void RegisterForOffline()
        {
            // These are lazy singletons like those in RegisterCommon, and this method resolves
            // nothing itself, so calling it before or after RegisterCommon builds nothing until
            // they are first resolved.
            Mvx.LazyConstructAndRegisterSingleton<IDownloader, Downloader>();

            // Follows the ILibraryDataContext pattern: a fresh MusicDatabaseInitializer is built
            // by IocConstruct when IMusicDataContext is first resolved.
            Mvx.LazyConstructAndRegisterSingleton<IMusicDataContext>(() => new MusicDataContext(Mvx.IocConstruct<MusicDatabaseInitializer>()));
            Mvx.LazyConstructAndRegisterSingleton<IDownloadingListener, OfflineDownloadingListener>();
        }
    }
}

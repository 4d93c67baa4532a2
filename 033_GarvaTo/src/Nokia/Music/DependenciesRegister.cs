/*
 * Wires the app's shared services into the MvvmCross container, so that later `Mvx.Resolve` calls
 * can build them. A platform-specific subclass supplies the client type and platform through the
 * constructor and can override either registration method. `RegisterCommon` mixes three kinds of
 * registration. Lazy singletons are built once, on first resolve. `RegisterType` entries are built
 * anew on every resolve. Factory closures capture `this.Platform`, `this.ClientType` and other
 * values. Most dependencies are resolved only inside factories, but `RegisterCommon` resolves
 * `IStringLoader`, `IBackgroundEventsBatcher` (if present), `ITimingCollectorFactory` and
 * `IPlayer` while it runs, so everything those need must already be registered.
 * `RegisterForOffline` adds the SQLite-backed data context and download listener.
 */
using System;
using System.Reflection;
using Cirrious.CrossCore;
using Cirrious.CrossCore.IoC;
using Cirrious.MvvmCross.Plugins.Sqlite;
using Nokia.Music.Features;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Download;
using Nokia.Music.FTU;
using Nokia.Music.Features.Playables;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Account.Anon;
using Nokia.Music.Features.Account.Authentication;
using Nokia.Music.Features.Account.SignInStates.Builder;
using Nokia.Music.Features.Account.Subscriptions;
using Nokia.Music.Features.Account.Taste;
using Nokia.Music.Features.Analytics;
using Nokia.Music.Features.Analytics.Collectors;
using Nokia.Music.Features.Analytics.Collectors.Timers;
using Nokia.Music.Internal.Authorization;
using Nokia.Music.Features.Advertising;
using Nokia.Music.Features.Diagnostics;
using Nokia.Music.Features.Environment;
using Nokia.Music.Features.Errors;
using Nokia.Music.Features.Lyrics;
using Nokia.Music.Features.MotionMonitor;
using Nokia.Music.Features.Mixes;
using Nokia.Music.Navigation;
using Nokia.Music.Features.Offline;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Playlists.PlaylistProviders;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Preferences;
using Nokia.Music.Features.Protocol;
using Nokia.Music.Features.Purchase;
using Nokia.Music.Internal.Request;
using Nokia.Music.Features.RadioData;
using Nokia.Music.Features.Search;
using Nokia.Music.Private.Analytics;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Features.Sharing;
using Nokia.Music.Features.SoftwareUpdate;
using Nokia.Music.Features.Startup;
using Nokia.Music.Strings;
using Nokia.Music.Features.Taste;
using Nokia.Music.Features.Thumbs;
using Nokia.Music.Features.UserHistory;
using Nokia.Music.Features.Utilities.Timers;
using Nokia.Music.ViewModels;
using Nokia.Music.ViewModels.FTU;
using Nokia.Music.ViewModels.Mixes;
using Nokia.Music.ViewModels.Taste;
using Nokia.Music.Types;

namespace Nokia.Music
{
    /// <summary>
    /// Base for per-client registration; a subclass passes in the values that the factories below
    /// forward to analytics, advertising and FTU objects.
    /// </summary>
    public abstract class DependenciesRegister : IDependenciesRegister
    {
        /// <summary>
        /// Passed to `UserAnalytics` and `AnalyticsEngine` when they are first built.
        /// </summary>
        protected readonly UserEventClientType ClientType;

        /// <summary>
        /// Passed to the advertising controller, advert service factory and FTU model.
        /// </summary>
        protected readonly Platform Platform;

        protected DependenciesRegister(UserEventClientType clientType, Platform platform)
        {
            this.ClientType = clientType;
            this.Platform = platform;
        }

        public virtual void RegisterCommon()
        {
            // Resolved eagerly, not in a factory, so a missing `IStringLoader` fails this call at
            // once.
            Translation.StringLoader = Mvx.Resolve<IStringLoader>();

            // The factory runs on the first `IMusicClient` resolve, so the settings and auth
            // provider it reads only need to exist by then.
            Mvx.LazyConstructAndRegisterSingleton<IMusicClient>(() =>
            {
                var generalSettings = Mvx.Resolve<Private.Settings.FirstPartyClientSettings>();
                // Mutates the shared settings object before the client is built, so the client's
                // requests can pick up auth headers from this provider.
                generalSettings.AuthHeaderProvider = Mvx.Resolve<IAuthHeaderDataProvider>();

                // A client-registered handler takes precedence. Otherwise a default handler is
                // built from the same settings' URI builder and user agent, with null as its third
                // argument.
                var apiRequestHandler = Mvx.CanResolve<IApiRequestHandler>()
                    ? Mvx.Resolve<IApiRequestHandler>()
                    : new ApiRequestHandler(new Private.Internal.ApiUriBuilderPrivate(generalSettings), generalSettings.UserAgent, null);

                return new MusicClient(generalSettings, apiRequestHandler);
            });

            // `AsInterfaces().RegisterAsLazySingleton()` registers the class under each interface
            // it implements, sharing one lazily created instance among them.
            new[] { typeof(Features.Environment.AccountInfo) }.AsInterfaces().RegisterAsLazySingleton();
            new[] { typeof(CurrentStoreConfiguration) }.AsInterfaces().RegisterAsLazySingleton();
            new[] { typeof(Variants) }.AsInterfaces().RegisterAsLazySingleton();
            // Not a singleton, so every resolve yields a separate timed event.
            Mvx.RegisterType<ITimedEvent, TimedEvent>();
            Mvx.LazyConstructAndRegisterSingleton<ITrackingController, TrackingController>();

            // The constructor arguments are resolved only when the controller is first requested,
            // so `IAdAnalyticsCollector` and `IAdvertServiceFactory`, registered further down, are
            // available by then.
            Mvx.LazyConstructAndRegisterSingleton<IAdvertisingController>(() =>
                new AdvertisingController(
                    Mvx.Resolve<IMusicClient>(),
                    Mvx.Resolve<IDeviceDetails>(),
                    Mvx.Resolve<IAccount>(),
                    Mvx.Resolve<ICurrentStoreConfiguration>(),
                    this.Platform,
                    Mvx.Resolve<IAdAnalyticsCollector>(),
                    Mvx.Resolve<ITrackingController>(),
                    Mvx.Resolve<IAdvertServiceFactory>(),
                    Mvx.Resolve<IDispatcher>()));

            // Each plain `RegisterType` from here on gives a new instance per resolve, so these
            // models hold no state shared between callers.
            Mvx.RegisterType<IAnonAccountModel, AnonAccountModel>();
            Mvx.RegisterType<ILanguageSelectionModel, LanguageSelectionModel>();
            Mvx.RegisterType<ISkipLimitModel, SkipLimitModel>();
            Mvx.RegisterType<IRadioPlaylistProviderFactory, RadioPlaylistProviderFactory>();
            Mvx.RegisterType<IPlaylistProviderFactory, PlaylistProviderFactory>();
            Mvx.RegisterType<IPlayableFactory, PlayableFactory>();
            Mvx.RegisterType<ISuggestionsEngine, SuggestionsEngine>();
            Mvx.RegisterType<ILyrics, LyricsModel>();
            Mvx.RegisterType<ISharingLinkModel, SharingLinkModel>();
            Mvx.RegisterType<IClientVersion, ClientVersion>();
            Mvx.RegisterType<IErrorLogProcessor, ErrorLogProcessor>();
            Mvx.RegisterType<IPlayableRestore, PlayableRestore>();
            Mvx.RegisterType<IShareEnabledModel, ShareEnabledModel>();
            new[] { typeof(TasteProfile) }.AsInterfaces().RegisterAsLazySingleton();

            Mvx.LazyConstructAndRegisterSingleton<IFavouritiZer, FavouritiZer>();
            Mvx.RegisterType<IFavouritesViewModel, FavouritesViewModel>();
          
            // Per-resolve, so two consumers never share one generator instance.
            Mvx.RegisterType<IRandom, RandomGenerator>();
            Mvx.RegisterType<IRandomFactory, RandomFactory>();
            Mvx.RegisterType<IArtistDetails, ArtistDetails>();
            Mvx.RegisterType<IAdvertService, AdvertService>();
            
            Mvx.RegisterType<IAlcPurchaseModel, AlcPurchaseModel>();
            Mvx.RegisterType<IOfflineQueueBuilder, OfflineQueueBuilder>();
            Mvx.RegisterType<IUrlDecoder, UrlDecoder>();
            Mvx.RegisterType<IProtocolHandler, ProtocolHandler>();
            Mvx.RegisterType<IDeepLinkNavigation, DeepLinkNavigation>();
            Mvx.RegisterType<IEnhancedLoggingLogSender, EnhancedLoggingLogSender>();
            Mvx.RegisterType<IMixGroupsModel, MixGroupsModel>();

            // A type registration with a factory, so each resolve builds a new UserConfig for the
            // foreground app (not the background process).
            Mvx.RegisterType<IUserConfig>(() => new UserConfig(
                                                      Mvx.Resolve<IMusicClient>(),
                                                      Mvx.Resolve<IDeviceDetails>(),
                                                      Mvx.Resolve<IChangeStoreConfiguration>(),
                                                      Mvx.Resolve<IClientSettings>(),
                                                      Mvx.Resolve<IDispatcher>(),
                                                      Mvx.Resolve<ISetTasteProfile>(),
                                                      Mvx.Resolve<ISetVariants>(),
                                                      isBackgroundProcess: false));

            // Lazy singleton that receives its dependencies by constructor injection when first
            // resolved.
            Mvx.LazyConstructAndRegisterSingleton<IAppInitialisation, AppInitialisation>();

            Mvx.LazyConstructAndRegisterSingleton<IEnhancedLoggingConfiguration, EnhancedLoggingConfiguration>();

            Mvx.RegisterSingleton<IEnhancedLogging>(() => new EnhancedLogging(
                                            Mvx.Resolve<IEnhancedLoggingConfiguration>(),
                                            Mvx.Resolve<IAccount>(),
                                            Mvx.Resolve<IDeviceDetails>(),
                                            Mvx.Resolve<IVariants>()));
            
            Mvx.LazyConstructAndRegisterSingleton<IMixesModel, MixesModel>();

            Mvx.LazyConstructAndRegisterSingleton<ITermsPrivacyModel, TermsPrivacyModel>();
            // Registered against its concrete type, so callers resolve the view model class
            // directly and all get the same instance.
            Mvx.LazyConstructAndRegisterSingleton<BackgroundArtworkViewModel, BackgroundArtworkViewModel>();
            Mvx.LazyConstructAndRegisterSingleton<IArtistSeedsModel, ArtistSeedsViewModel>();

            Mvx.LazyConstructAndRegisterSingleton<IAnalyticsSettings, AnalyticsSettings>();

            Mvx.LazyConstructAndRegisterSingleton<IErrorLogStore, ErrorLogStore>();

            Mvx.LazyConstructAndRegisterSingleton<IInitiatePlayback, InitiatePlaybackModel>();
            Mvx.LazyConstructAndRegisterSingleton<IDeepLinkActionFactory, DeepLinkActionFactory>();

            // Register FTU model
            Mvx.LazyConstructAndRegisterSingleton<Private.Analytics.IClock, Clock>();
            // One FTU model is shared by every resolver, including `UserAnalytics` and
            // `AnalyticsEngine` below.
            Mvx.RegisterSingleton<IFtuModel>(
                () => new FtuModel(
                    Mvx.Resolve<IMusicClient>(),
                    Mvx.Resolve<IDispatcher>(),
                    Mvx.Resolve<ISerialiser>(),
                    Mvx.Resolve<IDeviceDetails>(),
                    this.Platform,
                    Mvx.Resolve<IChangeStoreConfiguration>(),
                    Mvx.Resolve<IClientSettings>()));

            Mvx.LazyConstructAndRegisterSingleton<IAuthenticationEngine, AuthenticationEngine>();
            Mvx.LazyConstructAndRegisterSingleton<IUserSubscriptions, UserSubscriptions>();
            Mvx.LazyConstructAndRegisterSingleton<ISignInStateBuilder, SignInStateBuilder>();
            // A null-object cache is the default. Registering the same interface again, for
            // example in an override after calling the base, replaces it.
            Mvx.LazyConstructAndRegisterSingleton<IUserSubscriptionsOfflineCache, NullUserSubscriptionsOfflineCache>();
            // The account singleton is resolved by many factories in this method; it is built when
            // the first of them runs.
            Mvx.LazyConstructAndRegisterSingleton<IAccount, Features.Account.Account>();

            Mvx.LazyConstructAndRegisterSingleton<IUpdateEngine, UpdateEngine>();
            Mvx.LazyConstructAndRegisterSingleton<IOfflineMixesModel, OfflineMixesModel>();
            Mvx.LazyConstructAndRegisterSingleton<Features.Thumbs.IThumbs, ThumbsModel>();

            // Register player model
            Mvx.LazyConstructAndRegisterSingleton<IPlayerTimer, PlayerTimer>();
            // Resolved eagerly at the end of `RegisterCommon` to hand the player to the timing
            // collector factory, so the player and its dependency chain are built during
            // registration.
            Mvx.LazyConstructAndRegisterSingleton<IPlayer, PlayerModel>();
            // A per-resolve factory: each `IPlayerDetails` request reads `PlayerDetails` from the
            // current player singleton instead of caching one value.
            Mvx.RegisterType<IPlayerDetails>(() => Mvx.Resolve<IPlayer>().PlayerDetails);

            // Get reference to background batcher if implemented by the client
            IBackgroundEventsBatcher backgroundBatcher = null;
            // Checked at registration time and captured in the batcher closure. A batcher
            // registered after this method runs is not seen, and without one the batcher receives
            // null.
            if (Mvx.CanResolve<IBackgroundEventsBatcher>())
            {
                backgroundBatcher = Mvx.Resolve<IBackgroundEventsBatcher>();
            }

            // Needed by `AnalyticsEngine`, whose factory resolves it lazily.
            Mvx.LazyConstructAndRegisterSingleton<IAnalyticsProperties, AnalyticsProperties>();

            //analytics register
            Mvx.RegisterSingleton<IAnalyticsBatcher>(
                () => new AnalyticsBatcher(
                    Mvx.Resolve<IMusicClient>(),
                    Mvx.Resolve<ISerialiser>(),
                    Mvx.Resolve<IDeviceDetails>(),
                    backgroundBatcher,
                    10, 
                    100, 
                    1500));

            // `UserAnalytics` and `AnalyticsEngine` each take their own dependencies when first
            // resolved. `UserAnalytics` needs the engine, and the engine needs the batcher, so
            // resolving user analytics builds that chain in order.
            Mvx.RegisterSingleton<IUserAnalytics>(
                () => new UserAnalytics(
                    Mvx.Resolve<IDispatcher>(),
                    Mvx.Resolve<IDeviceDetails>(),
                    Mvx.Resolve<IAnalyticsSettings>(),
                    this.ClientType,
                    Mvx.Resolve<IAccount>(),
                    Mvx.Resolve<IAnalyticsEngine>(),
                    Mvx.Resolve<IMotionMonitor>(),
                    new AssemblyName(typeof(App).GetTypeInfo().Assembly.FullName).Version.ToString(),
                    Mvx.Resolve<IFtuModel>(),
                    Mvx.Resolve<IDeviceLocation>(),
                    Mvx.Resolve<IClientSettings>()));

            Mvx.RegisterSingleton<IAnalyticsEngine>(
                () => new AnalyticsEngine(
                    Mvx.Resolve<IAnalyticsBatcher>(),
                    Mvx.Resolve<IDeviceDetails>(),
                    Mvx.Resolve<IClientVersion>(),
                    Mvx.Resolve<IClientSettings>(),
                    Mvx.Resolve<Private.Analytics.IClock>(),
                    this.ClientType,
                    Mvx.Resolve<IAccount>(),
                    Mvx.Resolve<IAnalyticsSettings>(),
                    Mvx.Resolve<IDispatcher>(),
                    Mvx.Resolve<IAnalyticsProperties>(),
                    Mvx.Resolve<IFtuModel>()));

            Mvx.LazyConstructAndRegisterSingleton<INavigationAnalyticsCollector, NavigationAnalyticsCollector>();
            Mvx.LazyConstructAndRegisterSingleton<IDownloadAnalyticsCollector, DownloadAnalyticsCollector>();
            Mvx.LazyConstructAndRegisterSingleton<IAppStartAnalyticsCollector, AppStartAnalyticsCollector>();
            Mvx.LazyConstructAndRegisterSingleton<INPSAnalyticsCollector, NPSAnalyticsCollector>();
            // This factory is resolved at the end of `RegisterCommon`, so it is constructed during
            // registration rather than on first use.
            Mvx.LazyConstructAndRegisterSingleton<ITimingCollectorFactory, TimingCollectorFactory>();

            // Advertising
            Mvx.RegisterSingleton<IAdvertServiceFactory>(
                () => new AdvertServiceFactory(
                          Mvx.Resolve<IMusicClient>(),
                          Mvx.Resolve<IDeviceDetails>(),
                          Mvx.Resolve<IAccount>(),
                          this.Platform));

            // Collectors are singletons except the ad collector below, which is per-resolve; each
            // advertising controller or other resolver gets its own.
            Mvx.LazyConstructAndRegisterSingleton<IMixShareAnalyticsCollector, MixShareAnalyticsCollector>();
            Mvx.RegisterType<IAdAnalyticsCollector, AdAnalyticsCollector>();

            // Artist selection
            Mvx.RegisterType<ArtistSelectionViewModel, ArtistSelectionViewModel>();

            // Subscribe the timing factory to the player
            Mvx.Resolve<ITimingCollectorFactory>().Player = Mvx.Resolve<IPlayer>();
        }

        /// <summary>
        /// Separate from `RegisterCommon` so that only clients that call it get offline storage.
        /// `ISQLiteConnectionFactory` and `ISerialiser` must be registered before the data context
        /// is first resolved.
        /// </summary>
        public virtual void RegisterForOffline()
        {
            // The database initializer is created inside the factory, so the SQLite connection
            // factory is resolved only when the data context is first needed.
            Mvx.LazyConstructAndRegisterSingleton<IMusicDataContext>(
                () => new MusicDataContext(
                    new MusicDatabaseInitializer(
                        Mvx.Resolve<ISQLiteConnectionFactory>(),
                        Mvx.Resolve<ISerialiser>())));

            // The listener shares the single data context above. Resolving it first constructs the
            // data context if that has not happened yet.
            Mvx.LazyConstructAndRegisterSingleton<IDownloadingListener>(
                () => new OfflineDownloadingListener(
                    Mvx.Resolve<IMusicDataContext>(),
                    5));
        }
    }
}

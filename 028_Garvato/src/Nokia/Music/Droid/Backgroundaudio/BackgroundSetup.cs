/*
 * Builds the dependency container for the background audio process. It starts the MvvmCross IoC
 * container and the logger, then registers platform services, settings, account, analytics,
 * advertising and playback types. Most registrations are factories or lazy singletons, so a
 * factory may name a service registered further down and nothing is built until something resolves
 * it. Only a few steps resolve right away: client details get device data, the string loader is
 * handed to Translation, and at the end user analytics is built, which pulls in much of the graph
 * registered above. OnResolveMusicClient builds the music client after attaching the auth header
 * provider to the shared first-party settings.
 */
using System;
using System.Globalization;
using System.Reflection;
using Android.Content;
using Android.OS;
using Cirrious.CrossCore;
using Cirrious.CrossCore.IoC;
using Nokia.Music.Client.Droid.ClientSpecific;
using Nokia.Music.Droid.Backgroundaudio.ClientSpecific;
using Nokia.Music.Droid.Backgroundaudio.Notifications;
using Nokia.Music.Features;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Account.Anon;
using Nokia.Music.Features.Account.Authentication;
using Nokia.Music.Features.Account.SignInStates.Builder;
using Nokia.Music.Features.Account.Subscriptions;
using Nokia.Music.Features.Account.Taste;
using Nokia.Music.Features.Advertising;
using Nokia.Music.Features.Analytics;
using Nokia.Music.Features.Analytics.Collectors;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Database;
using Nokia.Music.Features.Diagnostics;
using Nokia.Music.Features.Environment;
using Nokia.Music.Features.Errors;
using Nokia.Music.Features.MotionMonitor;
using Nokia.Music.Features.Offline;
using Nokia.Music.Features.Playables;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Playlists.PlaylistProviders;
using Nokia.Music.Features.RadioData;
using Nokia.Music.Features.Startup;
using Nokia.Music.Features.Taste;
using Nokia.Music.Features.UserHistory;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Features.Utilities.Timers;
using Nokia.Music.Internal;
using Nokia.Music.Internal.Authorization;
using Nokia.Music.Internal.Request;
using Nokia.Music.Private;
using Nokia.Music.Private.Analytics;
using Nokia.Music.Private.Internal;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Settings;
using Nokia.Music.Strings;
using Nokia.Music.Types;
using Cirrious.MvvmCross.Plugins.Sqlite;
using Cirrious.MvvmCross.Plugins.Sqlite.Droid;
using Encoding = System.Text.Encoding;

namespace Nokia.Music.Droid.Backgroundaudio
{
    /// <summary>
    /// Setup must run before anything in the background process resolves services through Mvx,
    /// because it creates the container those calls use.
    /// </summary>
    static class BackgroundSetup
    {
        private static Func<IStringLoader> _stringLoader;
        private static Func<IMusicDataContext> _musicDataContext;
        private static Func<IFtuModel> _ftuModel;
        private static Func<IAuthHeaderDataProvider> _authHeaderDataProvider;
        private static Func<IAnalyticsBatcher> _analyticsBatcher;
        private static Func<IUserAnalytics> _userAnalytics;
        private static Func<IAnalyticsEngine> _analyticsEngine;
        private static Func<IAdvertServiceFactory> _advertServiceFactory;
        private static Func<IAdvertisingController> _advertisingController;
        private static Func<IUserConfig> _userConfig;
        /// <summary>
        /// Factory behind the IMusicClient singleton. It is null until Setup runs, and because
        /// Setup assigns it with ??=, a factory that is already set is kept.
        /// </summary>
        private static Func<IMusicClient> _musicClient;

        public static void Setup(BackgroundAudioController controller)
        {
            // Creates the container singleton, so it must come before every Mvx call below.
            MvxSimpleIoCContainer.Initialize();

            // Every log line passes through AgentLogFormatDelegate, which adds the time, thread,
            // caller and level.
            Logger.CreateDefaultLogger(AgentLogFormatDelegate);

            // The lazy singleton is first built in SetupClientDetailsUserAgent on the next step.
            Mvx.LazyConstructAndRegisterSingleton<IClientDetails, BackgroundClientDetails>();

            // Writes the OS release and device model onto the shared client details before that
            // object is handed to the first-party settings.
            SetupClientDetailsUserAgent();

            Mvx.RegisterType<INotificationManager, NotificationManager>();
            Mvx.RegisterType<IDispatcher, ApplicationDispatcher>();
            Mvx.RegisterType<ISerialiser, AndroidSerialiser>();
            Mvx.RegisterType<IExtendedSerialiser, AndroidSerialiser>();
            Mvx.LazyConstructAndRegisterSingleton<IDeviceDetails, AndroidDeviceDetails>();
            Mvx.LazyConstructAndRegisterSingleton<IDeviceLocation, AndroidDeviceLocation>();
            Mvx.RegisterType<IHasher, AndroidHasher>();
            // Registers Variants under each interface it implements, and all of them share one
            // lazily created instance.
            new[] { typeof(Variants) }.AsInterfaces().RegisterAsLazySingleton();

            // One settings object is registered under two types, so FirstPartyClientSettings and
            // IClientSettings resolve the same instance. Changes made later in
            // OnResolveMusicClient are visible through both.
            var clientSettings = new AndroidFirstPartySettings(Mvx.Resolve<IClientDetails>());

            Mvx.RegisterSingleton<FirstPartyClientSettings>(() => clientSettings);
            Mvx.RegisterSingleton<IClientSettings>(() => clientSettings);

            Mvx.LazyConstructAndRegisterSingleton<IOfflinePath, OfflinePathModel>();
            Mvx.LazyConstructAndRegisterSingleton<IAuthenticationBroker, BackgroundAuthenticationBroker>();
            Mvx.LazyConstructAndRegisterSingleton<IAuthenticationEngine, AuthenticationEngine>();
            Mvx.LazyConstructAndRegisterSingleton<IAnonAuthenticationHasher, AndroidAnonAuthenticationHasher>();
            Mvx.LazyConstructAndRegisterSingleton<IUserSubscriptions, UserSubscriptions>();
            Mvx.LazyConstructAndRegisterSingleton<ISignInStateBuilder, SignInStateBuilder>();
            Mvx.LazyConstructAndRegisterSingleton<IUserSubscriptionsOfflineCache, NullUserSubscriptionsOfflineCache>();

            // The controller itself is registered as both the Android Context and
            // IPlayerAnalytics. The last step of Setup feeds that same object into user analytics.
            Mvx.RegisterSingleton<Context>(controller);
            Mvx.RegisterSingleton<IPlayerAnalytics>(controller);
            Mvx.LazyConstructAndRegisterSingleton<IFileOperations, AndroidFileOperations>();
            Mvx.RegisterType<IOfflineTrackEncryptor, OfflineTrackEncryptor>();

            Mvx.LazyConstructAndRegisterSingleton<ISQLiteConnectionFactory, MvxDroidSQLiteConnectionFactory>();
            
            Mvx.LazyConstructAndRegisterSingleton<IApplicationSettings, SharedPreferencesProvider>();

            // The loader reads strings from the generated Resource.String class.
            Mvx.LazyConstructAndRegisterSingleton<IStringLoader>(() => new AndroidStringLoader(typeof(Resource.String)));

            Mvx.LazyConstructAndRegisterSingleton<IMotionMonitor, MotionMonitor>();

            // Resolving here builds the loader at once, so this line must stay after its
            // registration.
            Translation.StringLoader = Mvx.Resolve<IStringLoader>();

            Logger.Critical("BackgroundAgent", "==================== Background agent starting ====================");

            // The SQLite connection factory and serialiser are only resolved when
            // IMusicDataContext is first requested.
            Mvx.LazyConstructAndRegisterSingleton<IMusicDataContext>(() =>
                new MusicDataContext(
                    new MusicDatabaseInitializer(
                        Mvx.Resolve<ISQLiteConnectionFactory>(),
                        Mvx.Resolve<ISerialiser>())));

            // The factory runs on first resolve, which lets it use IMusicClient even though that
            // is registered further down.
            Mvx.RegisterSingleton<IFtuModel>(() => new FtuModel(
                Mvx.Resolve<IMusicClient>(),
                Mvx.Resolve<IDispatcher>(),
                Mvx.Resolve<ISerialiser>(),
                Mvx.Resolve<IDeviceDetails>(),
                Platform.Background,
                Mvx.Resolve<IChangeStoreConfiguration>(),
                Mvx.Resolve<IClientSettings>()));

            Mvx.LazyConstructAndRegisterSingleton<IAnalyticsProperties, AnalyticsProperties>();

            Mvx.RegisterType<IAnalyticsSettings, AnalyticsSettings>();

            Mvx.RegisterType<IAnonAccountModel, AnonAccountModel>();
            Mvx.RegisterSingleton<IAuthHeaderDataProvider>(() => new Nokia.Music.Features.Environment.AccountInfo(Mvx.Resolve<IAnonAuthenticationHasher>()));

            // The cast assumes the registered device details class also implements INetworkStatus.
            // Otherwise the first resolve throws InvalidCastException.
            Mvx.RegisterSingleton<IAnalyticsBatcher>(() => new AnalyticsBatcher(
                Mvx.Resolve<IMusicClient>(),
                Mvx.Resolve<ISerialiser>(),
                (INetworkStatus)Mvx.Resolve<IDeviceDetails>(),
                null,
                10,
                100,
                1500));

            Mvx.RegisterSingleton<IUserAnalytics>(() => new UserAnalytics(
                Mvx.Resolve<IDispatcher>(),
                Mvx.Resolve<IDeviceDetails>(),
                Mvx.Resolve<IAnalyticsSettings>(),
                UserEventClientType.BackgroundAgent,
                Mvx.Resolve<IAccount>(),
                Mvx.Resolve<IAnalyticsEngine>(),
                Mvx.Resolve<IMotionMonitor>(),
                typeof(BackgroundAudioController).GetTypeInfo().Assembly.GetName().Version.ToString(),
                Mvx.Resolve<IFtuModel>(),
                Mvx.Resolve<IDeviceLocation>(),
                Mvx.Resolve<IClientSettings>()));

            // IClock and IClientVersion are registered further down. This only works because the
            // engine is not built until it is first resolved.
            Mvx.RegisterSingleton<IAnalyticsEngine>(() => new AnalyticsEngine(
                Mvx.Resolve<IAnalyticsBatcher>(),
                Mvx.Resolve<IDeviceDetails>(),
                Mvx.Resolve<IClientVersion>(),
                Mvx.Resolve<IClientSettings>(),
                Mvx.Resolve<IClock>(),
                UserEventClientType.BackgroundAgent,
                Mvx.Resolve<IAccount>(),
                Mvx.Resolve<IAnalyticsSettings>(),
                Mvx.Resolve<IDispatcher>(),
                Mvx.Resolve<IAnalyticsProperties>(),
                Mvx.Resolve<IFtuModel>()));

            Mvx.RegisterSingleton<IAdvertServiceFactory>(() => new AdvertServiceFactory(
                Mvx.Resolve<IMusicClient>(),
                Mvx.Resolve<IDeviceDetails>(),
                Mvx.Resolve<IAccount>(),
                Platform.Background));

            Mvx.LazyConstructAndRegisterSingleton<INavigationAnalyticsCollector, NavigationAnalyticsCollector>();

            Mvx.LazyConstructAndRegisterSingleton<IEnhancedLogging, EnhancedLogging>();

            Mvx.LazyConstructAndRegisterSingleton<IErrorLogStore, ErrorLogStore>();

            Mvx.LazyConstructAndRegisterSingleton<IClock, Clock>();

            Mvx.RegisterType<IClientVersion, ClientVersion>();
            Mvx.RegisterType<IAdAnalyticsCollector, AdAnalyticsCollector>();
            Mvx.LazyConstructAndRegisterSingleton<ITrackingController, TrackingController>();
            Mvx.RegisterType<ITimedEvent, TimedEvent>();

            // Like the other factories, this one needs IAccount and ICurrentStoreConfiguration to
            // be registered by the time it first runs.
            Mvx.LazyConstructAndRegisterSingleton<IAdvertisingController>(() => new AdvertisingController(
                Mvx.Resolve<IMusicClient>(),
                Mvx.Resolve<IDeviceDetails>(),
                Mvx.Resolve<IAccount>(),
                Mvx.Resolve<ICurrentStoreConfiguration>(),
                Platform.Background,
                Mvx.Resolve<IAdAnalyticsCollector>(),
                Mvx.Resolve<ITrackingController>(),
                Mvx.Resolve<IAdvertServiceFactory>(),
                Mvx.Resolve<IDispatcher>()));

            Mvx.RegisterType<ISkipLimitModel, SkipLimitModel>();
            Mvx.RegisterType<IRadioPlaylistProviderFactory, RadioPlaylistProviderFactory>();
            Mvx.RegisterType<IPlaylistProviderFactory, PlaylistProviderFactory>();
            Mvx.RegisterType<IPlayableFactory, PlayableFactory>();
            Mvx.RegisterType<IPlayableRestore, PlayableRestore>();

            new[] { typeof(TasteProfile) }.AsInterfaces().RegisterAsLazySingleton();

            // RegisterType with a factory builds a new UserConfig on each resolve rather than
            // sharing one.
            Mvx.RegisterType<IUserConfig>(() => new UserConfig(
                Mvx.Resolve<IMusicClient>(),
                Mvx.Resolve<IDeviceDetails>(),
                Mvx.Resolve<IChangeStoreConfiguration>(),
                Mvx.Resolve<IClientSettings>(),
                Mvx.Resolve<IDispatcher>(),
                Mvx.Resolve<ISetTasteProfile>(),
                Mvx.Resolve<ISetVariants>(),
                true));

            // The factory reads the shared first-party settings when it runs, so it must run only
            // after those settings are registered.
            _musicClient ??= OnResolveMusicClient;
            Mvx.LazyConstructAndRegisterSingleton(_musicClient);

            new[] { typeof(Nokia.Music.Features.Environment.AccountInfo) }.AsInterfaces().RegisterAsLazySingleton();
            // This is a second registration for IDispatcher. Lookups made after it get one shared
            // SimpleDispatcher.
            Mvx.LazyConstructAndRegisterSingleton<IDispatcher, SimpleDispatcher>();
            new[] { typeof(CurrentStoreConfiguration) }.AsInterfaces().RegisterAsLazySingleton();

            Mvx.RegisterType<IErrorLogProcessor, ErrorLogProcessor>();
            Mvx.RegisterType<IEnhancedLoggingLogSender, EnhancedLoggingLogSender>();

            // Many factories above depend on IAccount. It can be registered last because none of
            // those factories has run yet.
            Mvx.LazyConstructAndRegisterSingleton<IAccount, Account>();

            // This is the first resolve that builds the analytics graph, including the account,
            // analytics engine, first-run model and music client. It must therefore stay after all
            // registrations. The cast relies on the factory above producing a UserAnalytics.
            // Events from the controller's player analytics are then passed to it.
            var userAnalytics = (UserAnalytics)Mvx.Resolve<IUserAnalytics>();
            userAnalytics.RegisterEventGenerator(Mvx.Resolve<IPlayerAnalytics>());
        }

        /// <summary>
        /// Arguments are formatted only when some are given, so a message with literal braces and
        /// no arguments is never passed to string.Format. For example, level Info, caller "Play",
        /// message "Buffered {0}%" and args [40] end with "|Play|INFO|Buffered 40%". The line
        /// starts with the server time, its offset in parentheses, "BackgroundAudio" and the thread
        /// id.
        /// </summary>
        private static string AgentLogFormatDelegate(LogLevel level, string callerName, string message, params object[] args)
        {
            var threadId = System.Environment.CurrentManagedThreadId.ToString();
            if (args != null && args.Length > 0)
            {
                message = string.Format(CultureInfo.InvariantCulture, message, args);
            }

            return string.Format(
                CultureInfo.InvariantCulture,
                "{0:yyyy-MM-dd hh:mm:ss.ffff} ({1})|BackgroundAudio|{2}|{3}|{4}|{5}",
                Nokia.Music.Features.Utilities.Timers.ServerTime.UtcNow,
                Nokia.Music.Features.Utilities.Timers.ServerTime.Offset,
                threadId,
                callerName,
                level.ToString().ToUpperInvariant(),
                message);
        }

        /// <summary>
        /// Resolving here builds the client details singleton and fills it from Android's Build
        /// values.
        /// </summary>
        private static void SetupClientDetailsUserAgent()
        {
            IClientDetails clientDetails = Mvx.Resolve<IClientDetails>();
            clientDetails.OsVersion = Build.VERSION.Release;
            clientDetails.ModelName = Build.Model;
        }

        /// <summary>
        /// This runs once, when IMusicClient is first resolved. A registered IApiRequestHandler
        /// takes priority. Otherwise it builds an Android handler from the settings' user agent,
        /// and passes a proxy only if one is registered, or null if none is.
        /// </summary>
        private static IMusicClient OnResolveMusicClient()
        {
            FirstPartyClientSettings clientSettings = Mvx.Resolve<FirstPartyClientSettings>();
            clientSettings.AuthHeaderProvider = Mvx.Resolve<IAuthHeaderDataProvider>();
            IApiRequestHandler apiRequestHandler =
                Mvx.CanResolve<IApiRequestHandler>() ?
                    Mvx.Resolve<IApiRequestHandler>() :
                    new AndroidApiRequestHandler(
                        new ApiUriBuilderPrivate(clientSettings),
                        clientSettings.UserAgent,
                        Mvx.CanResolve<IHttpClientRequestProxy>() ? Mvx.Resolve<IHttpClientRequestProxy>() : null);
            return new MusicClient(clientSettings, apiRequestHandler);
        }
    }
}

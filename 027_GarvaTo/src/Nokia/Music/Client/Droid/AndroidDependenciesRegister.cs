/*
 * Wires the Android implementations of the app's services into the MvvmCross container.
 * RegisterCommon registers device, settings, error-logging, authentication and HTTP services, then
 * hands over to the base class. RegisterForOffline adds download, storage and encryption services
 * at most once. Several steps depend on order: the client details must be registered before they
 * are filled in, and they must be filled in before the client settings are built from them.
 */
namespace Nokia.Music.Client.Droid
{
    using System;
    using System.Net.Http;
    using Nokia.Music.Droid.Backgroundaudio;
    using Android.Content;
    using Android.OS;
    using Android.Runtime;
    using Nokia.Music.Client.Droid.ClientSpecific;
    using Nokia.Music.Client.Droid.Models.Offline;
    using Nokia.Music.Client.Droid.Models.Playback;
    using Nokia.Music.Client.Droid.Services;
    using Nokia.Music.ClientSpecific;
    using Nokia.Music.Droid.Backgroundaudio.ClientSpecific;
    using Nokia.Music.Client.Droid.ViewModels.Dialogs;
    using Nokia.Music.Features;
    using Nokia.Music.Features.Account.Authentication;
    using Nokia.Music.Features.ClientSpecific;
    using Nokia.Music.Features.Download;
    using Nokia.Music.Features.Environment;
    using Nokia.Music.Features.Errors;
    using Nokia.Music.Features.MotionMonitor;
    using Nokia.Music.Features.Offline;
    using Nokia.Music.Features.Player;
    using Nokia.Music.Features.Utilities.Logging;
    using Nokia.Music.Internal.Request;
    using Nokia.Music.Private.Internal;
    using Nokia.Music.Private.Serialisation;
    using Nokia.Music.Private.Settings;
    using Nokia.Music.Types;
    using CrossCore = Cirrious.CrossCore;

    class AndroidDependenciesRegister : DependenciesRegister
    {
        private readonly Context _context;
        private readonly ServiceConnection _serviceconnection;

        /// <summary>
        /// serviceConnection is optional; AndroidApp's context-only constructor leaves it null, and
        /// the null is passed on to AndroidPlayerProcess unchanged.
        /// </summary>
        public AndroidDependenciesRegister(Context context, ServiceConnection serviceConnection = null)
            : base(UserEventClientType.HeroApp, Platform.Android)
        {
            _context = context;
            _serviceconnection = serviceConnection;
        }

        public override void RegisterCommon()
        {
            // The handler resolves IErrorLogStore only when an exception is raised, so it works
            // even though the store is registered further down. Each unhandled exception is logged
            // with the default ErrorCategory.
            AndroidEnvironment.UnhandledExceptionRaiser +=
                (sender, args) => CrossCore.Mvx.Resolve<IErrorLogStore>().LogAsync(args.Exception, default(ErrorCategory), true);

            // Unlike the lazy registrations below, the player process is built right away around
            // whatever service connection was supplied.
            CrossCore.Mvx.RegisterSingleton<Nokia.Music.Features.Player.IPlayerProcess>(new AndroidPlayerProcess(_serviceconnection));
            CrossCore.Mvx.LazyConstructAndRegisterSingleton<IDeviceDetails, AndroidDeviceDetails>();
            CrossCore.Mvx.LazyConstructAndRegisterSingleton<IDeviceLocation, AndroidDeviceLocation>();
            CrossCore.Mvx.LazyConstructAndRegisterSingleton<IErrorDisplayer, DialogViewModel>();
            CrossCore.Mvx.LazyConstructAndRegisterSingleton<IApplicationSettings, SharedPreferencesProvider>();
            CrossCore.Mvx.LazyConstructAndRegisterSingleton<IStringLoader>(() => new AndroidStringLoader(typeof(Resource.String)));
            CrossCore.Mvx.LazyConstructAndRegisterSingleton<IErrorLogStore, ErrorLogStore>();
            CrossCore.Mvx.LazyConstructAndRegisterSingleton<IClientDetails, ClientDetails>();
            // Resolving IClientDetails here creates the lazy singleton, so this call must stay
            // after its registration on the line above.
            SetupClientDetailsUserAgent();
            CrossCore.Mvx.LazyConstructAndRegisterSingleton<IShareMix, ShareMixModel>();
            CrossCore.Mvx.LazyConstructAndRegisterSingleton<IMotionMonitor, MotionMonitor>();

            // The settings are built eagerly from the already-populated client details, so they
            // see the OS version and model set by SetupClientDetailsUserAgent.
            var clientSettings = new AndroidFirstPartySettings(CrossCore.Mvx.Resolve<IClientDetails>());
            // Both interfaces return the same captured instance, so FirstPartyClientSettings and
            // IClientSettings share one settings object.
            CrossCore.Mvx.RegisterSingleton<FirstPartyClientSettings>(() => clientSettings);
            CrossCore.Mvx.RegisterSingleton<IClientSettings>(() => clientSettings);
            // The HTTP proxy is optional: it is used only if IHttpClientRequestProxy can be
            // resolved when the factory runs, otherwise null is passed.
            CrossCore.Mvx.RegisterSingleton<IApiRequestHandler>(() => new AndroidApiRequestHandler(
                new ApiUriBuilderPrivate(clientSettings),
                clientSettings.UserAgent,
                CrossCore.Mvx.CanResolve<IHttpClientRequestProxy>() ? CrossCore.Mvx.Resolve<IHttpClientRequestProxy>() : null));

            CrossCore.Mvx.LazyConstructAndRegisterSingleton<IAuthenticationBroker, AndroidAuthenticationBroker>();

            // RegisterType gives a new instance on each resolve, unlike the singletons above.
            CrossCore.Mvx.RegisterType<IAnonAuthenticationHasher, AndroidAnonAuthenticationHasher>();
            CrossCore.Mvx.RegisterType<ITaskLauncher, TaskLauncher>();
            CrossCore.Mvx.RegisterType<IExtendedSerialiser, AndroidSerialiser>();
            CrossCore.Mvx.RegisterType<IPrebakeConfig, AndroidPrebakeLoader>();
            CrossCore.Mvx.RegisterType<IExternalStorage, AndroidExternalStorage>();
            CrossCore.Mvx.RegisterType<IScreen, DefaultScreen>();
            // Platform registrations are made before the shared base registrations run.
            base.RegisterCommon();
        }

        public override void RegisterForOffline()
        {
            // Checking for IDownloader makes repeated calls do nothing once offline support has
            // been registered, including the base registration inside the block.
            if (!CrossCore.Mvx.CanResolve<IDownloader>())
            {
                // Puts the Android Context into the container so it can be resolved from there.
                CrossCore.Mvx.RegisterSingleton(_context);
                CrossCore.Mvx.LazyConstructAndRegisterSingleton<IDispatcher, ApplicationDispatcher>();
                CrossCore.Mvx.LazyConstructAndRegisterSingleton<Cirrious.MvvmCross.Plugins.Sqlite.ISQLiteConnectionFactory, Cirrious.MvvmCross.Plugins.Sqlite.Droid.MvxDroidSQLiteConnectionFactory>();
                CrossCore.Mvx.LazyConstructAndRegisterSingleton<IDownloader, Models.Offline.Downloader>();
                CrossCore.Mvx.LazyConstructAndRegisterSingleton<IOfflinePath, OfflinePathModel>();
                CrossCore.Mvx.LazyConstructAndRegisterSingleton<IOfflineDownloadNotifier, AndroidOfflineNotifier>();
                CrossCore.Mvx.RegisterType<IOfflineTrackEncryptor, OfflineTrackEncryptor>();
                CrossCore.Mvx.RegisterType<ISerialiser, AndroidSerialiser>();
                CrossCore.Mvx.RegisterType<IFileOperations, AndroidFileOperations>();
                CrossCore.Mvx.RegisterType<IHasher, AndroidHasher>();

                base.RegisterForOffline();
            }
        }

        /// <summary>
        /// Stamps the OS release and device model onto the shared IClientDetails singleton, so
        /// every later consumer of that instance sees them.
        /// </summary>
        private void SetupClientDetailsUserAgent()
        {
            var clientDetails = CrossCore.Mvx.Resolve<IClientDetails>();
            clientDetails.OsVersion = Build.VERSION.Release;
            clientDetails.ModelName = Build.Model;
        }
    }
}

/*
 * Registers the Android implementations of the app's services in the MvvmCross container, then
 * hands over to the shared base register. RegisterCommon binds platform classes either as lazily
 * built singletons, as ready-made singletons or as per-resolve types, fills in device details,
 * builds the first-party client settings and the API request handler, then runs the base
 * registrations and finally hooks the error log store to exceptions. RegisterForOffline adds
 * offline, download and storage services only when no download manager is registered yet. Some
 * factories resolve other services at first use, so those services must be registered by then.
 */
using Android.App;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Platform;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Dialog;
using Cirrious.MvvmCross.Plugins.File;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.Plugins.Visibility;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using GarvaTo.Features;
using GarvaTo.Features.Account;
using GarvaTo.Features.Account.Authentication;
using GarvaTo.Features.Account.Subscriptions;
using GarvaTo.Features.Analytics;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Download;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Library;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Notifications;
using GarvaTo.Features.Offline;
using GarvaTo.Features.Player;
using GarvaTo.Features.Startup;
using GarvaTo.Features.Thumbs;
using GarvaTo.Features.Types.Radio;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Collections;
using Nokia.Music.Internal.Request;
using Nokia.Music.Private.Internal;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Settings;
using GarvaTo.ViewModels;
using GarvaTo.Features.Sharing;
using GarvaTo.Features.MotionMonitor;
using Nokia.Music.Private;
using Nokia.Music;

namespace GarvaTo.Droid
{
    class AndroidDependenciesRegister : DependenciesRegister
    {
        /// <summary>
        /// Tags every registration made through the base register with the Android mobile client
        /// type.
        /// </summary>
        public AndroidDependenciesRegister() : base(Nokia.Music.Types.UserEventClientType.AndroidMobile)
        {
        }

        public override void RegisterCommon()
        {
            // Lazy singletons are built on first resolve, so types registered later in this method
            // can still be their dependencies.
            Mvx.LazyConstructAndRegisterSingleton<IClientDeviceNoticiationRegister, ClientDeviceNotificationRegister>();
            Mvx.LazyConstructAndRegisterSingleton<IDeviceNotificationRegistrar, DeviceNotificationRegistrar>();
            Mvx.LazyConstructAndRegisterSingleton<ClientSpecific.IServiceConnectionBinder, ClientSpecific.ServiceConnectionBinder>();
            Mvx.LazyConstructAndRegisterSingleton<IPlayerProcess, Proxies.AndroidPlayerProcess>();
            Mvx.LazyConstructAndRegisterSingleton<IThumbs, Proxies.PreferencesModelProxy>();
            Mvx.LazyConstructAndRegisterSingleton<IExternalNavigation, ClientSpecific.ExternalNavigation>();
            Mvx.LazyConstructAndRegisterSingleton<IDeviceDetails, BackgroundAudio.ClientSpecific.AndroidDeviceDetails>();
            Mvx.LazyConstructAndRegisterSingleton<IDeviceLocation, BackgroundAudio.AndroidDeviceLocation>();
            // The factory resolves its four dependencies only when the purchase model is first
            // requested, so ISubscriptionBroker, registered a few lines below, is available by
            // then.
            Mvx.LazyConstructAndRegisterSingleton<ISubscriptionPurchaseModel>(() => new SubscriptionPurchaseModel(Mvx.Resolve<IMusicClient>(), Mvx.Resolve<IDeviceDetails>(), Mvx.Resolve<IAnalyticsProperties>(), Mvx.Resolve<ISubscriptionBroker>()));
            Mvx.LazyConstructAndRegisterSingleton<IMessageBoxDisplayer, GarvaTo.Droid.ViewModels.Dialogs.DialogViewModel>();
            Mvx.LazyConstructAndRegisterSingleton<ISettingsStorage, ClientSpecific.SharedPreferencesProvider>();
            // The string loader is given the generated Android string resource type so it can look
            // strings up by name.
            Mvx.LazyConstructAndRegisterSingleton<IStringLoader>(() => new BackgroundAudio.ClientSpecific.AndroidStringLoader(typeof(Resource.String)));
            Mvx.LazyConstructAndRegisterSingleton<IErrorLogStore, ErrorLogStore>();
            Mvx.LazyConstructAndRegisterSingleton<IClientDetails, ClientSpecific.ClientDetails>();
            Mvx.LazyConstructAndRegisterSingleton<ISubscriptionBroker, AndroidSubscriptionBroker>();
            Mvx.LazyConstructAndRegisterSingleton<IOperatorBillingBroker, AndroidOperatorBillingBroker>();
            Mvx.LazyConstructAndRegisterSingleton<MobileAppTracking.IMATDeeplinkListener, ClientSpecific.AdTrackerListener>();
            Mvx.LazyConstructAndRegisterSingleton<IAdTracker, BackgroundAudio.ClientSpecific.AdTracker>();
            Mvx.LazyConstructAndRegisterSingleton<ClientSpecific.IHeroTransitionModel, ClientSpecific.HeroTransitionModel>();
            Mvx.LazyConstructAndRegisterSingleton<BackgroundAudio.ClientSpecific.IImageCacheEngineHolder, BackgroundAudio.ClientSpecific.ImageCacheEngineHolder>();
            Mvx.LazyConstructAndRegisterSingleton<IIncrementalCollectionFactory, IncrementalCollectionFactory>();

            // Must run after IClientDetails is registered above; it fills in the OS version and
            // model on the singleton before the client settings below are built from it.
            SetupClientDetailsUserAgent();

            Mvx.LazyConstructAndRegisterSingleton<IShareMix, ClientSpecific.ShareMixModel>();
            Mvx.LazyConstructAndRegisterSingleton<GarvaTo.Features.MotionMonitor.IMotionMonitor, BackgroundAudio.ClientSpecific.MotionMonitor>();

            // Resolves IClientDetails at once, so this instance carries the device fields set by
            // SetupClientDetailsUserAgent; the one settings object is then shared under both
            // interfaces below.
            var clientSettings = new BackgroundAudio.ClientSpecific.AndroidFirstPartySettings(Mvx.Resolve<IClientDetails>());
            Mvx.RegisterSingleton<FirstPartyClientSettings>(() => clientSettings);
            Mvx.RegisterSingleton<IClientSettings>(() => clientSettings);

            Mvx.LazyConstructAndRegisterSingleton<IHttpClientRequestProxy, Droid.BackgroundAudio.AndroidHttpClientRequestProxy>();
            // If no HTTP proxy can be resolved, the handler is given null instead of failing; the
            // URI builder and user agent come from the same client settings as above.
            Mvx.RegisterSingleton<IApiRequestHandler>(() => new BackgroundAudio.AndroidApiRequestHandler(new ApiUriBuilderPrivate(clientSettings), clientSettings.UserAgent, Mvx.CanResolve<IHttpClientRequestProxy>() ? Mvx.Resolve<IHttpClientRequestProxy>() : null));

            Mvx.LazyConstructAndRegisterSingleton<IAuthenticationBroker, ClientSpecific.AndroidAuthenticationBroker>();
            // RegisterType entries give a new instance on every resolve, unlike the singletons
            // above.
            Mvx.RegisterType<IFacebookConfig, FacebookConfig>();
            Mvx.RegisterType<IAnonAuthenticationHasher, BackgroundAudio.ClientSpecific.AndroidAnonAuthenticationHasher>();
            Mvx.RegisterType<ITaskLauncher, GarvaTo.Droid.ClientSpecific.TaskLauncher>();
            Mvx.RegisterType<IExtendedSerialiser, GarvaTo.Droid.BackgroundAudio.ClientSpecific.AndroidSerialiser>();
            Mvx.RegisterType<IPrebakeConfig, ClientSpecific.AndroidPrebakeLoader>();
            Mvx.RegisterType<IExternalStorage, ClientSpecific.AndroidExternalStorage>();
            Mvx.RegisterType<IScreen, GarvaTo.Features.ClientSpecific.DefaultScreen>();
            Mvx.RegisterType<INotifications, AndroidNotifications>();
            Mvx.RegisterType<IAppStoreLauncher, ClientSpecific.AppStoreLauncher>();
            Mvx.RegisterType<ILibrarian, GarvaTo.Features.Library.Librarian>();
            Mvx.LazyConstructAndRegisterSingleton<ITileGeneratorFactory, TileGeneratorFactory>();
            Mvx.RegisterType<BackgroundAudio.ClientSpecific.IImageLoader, BackgroundAudio.ClientSpecific.ImageLoader>();
            Mvx.LazyConstructAndRegisterSingleton<BackgroundAudio.ClientSpecific.IImageCacheEngineHolder, BackgroundAudio.ClientSpecific.ImageCacheEngineHolder>();

            // All nine services are resolved when IAppInitialisation is first requested, not now;
            // the callback shows the sign-in-required screen through the view dispatcher.
            Mvx.LazyConstructAndRegisterSingleton<IAppInitialisation>(() => new AppInitialisation(
                Mvx.Resolve<IFtuModel>(),
                Mvx.Resolve<IAccount>(),
                Mvx.Resolve<ISerialiser>(),
                Mvx.Resolve<IFileOperations>(),
                Mvx.Resolve<IUserConfig>(),
                Mvx.Resolve<IDeviceDetails>(),
                Mvx.Resolve<IApplicationSettings>(),
                Mvx.Resolve<IDispatcher>(),
                Mvx.Resolve<IAnalyticsEngine>(),                
                () =>
                {
                    Mvx.Resolve<IMvxViewDispatcher>().ShowViewModel(MvxViewModelRequest.GetDefaultRequest(typeof(SignInRequiredViewModel)));
                },true)
                );

            // The Android registrations above are already in the container when the base
            // implementation runs.
            base.RegisterCommon();

            // Exception logging is wired up only if an error log store could be resolved.
            if (Mvx.CanResolve<IErrorLogStore>())
            {
                BackgroundAudio.Extensions.ErrorLogExtensions.RegisterForExceptions(Mvx.Resolve<IErrorLogStore>());
            }
        }

        public override void RegisterForOffline()
        {
            // If a download manager is already registered, this whole block is skipped, including
            // the base offline registration.
            if (!Mvx.CanResolve<IDownloadManager>())
            {
                // These dependicies will probably be registered  by Droid.BackgroundAudio.BackgroundAudioDependencyRegistration. 
                // But in case they are not, set them here.
                Mvx.RegisterSingleton(Android.App.Application.Context);
                Mvx.LazyConstructAndRegisterSingleton<IDispatcher, BackgroundAudio.ClientSpecific.ApplicationDispatcher>();
                Mvx.LazyConstructAndRegisterSingleton<SQLite.Net.Interop.ISQLitePlatform, SQLite.Net.Platform.XamarinAndroid.SQLitePlatformAndroid>();
                Mvx.LazyConstructAndRegisterSingleton<IDownloadManager, Models.Offline.AndroidDownloadManager>();

                // Needs setting before Offline Dependancies Registration follows
                Mvx.LazyConstructAndRegisterSingleton<IOfflinePath, BackgroundAudio.ClientSpecific.OfflinePathModel>();
                // The image resolution model and the two download notifiers, one for mixes and one
                // for songs, are lazy singletons like the services above.
                Mvx.LazyConstructAndRegisterSingleton<IImageResolutionModel, Droid.ClientSpecific.AndroidImageResolutionModel>();
                Mvx.LazyConstructAndRegisterSingleton<IOfflineDownloadNotifier<GarvaTo.Features.Types.Radio.OfflineMix>, OfflineMixDownloadNotifier>();
                Mvx.LazyConstructAndRegisterSingleton<IOfflineDownloadNotifier<GarvaTo.Features.Library.Types.ISong>, OfflineSongDownloadNotifier>();

                // These four are per-resolve types, so each consumer gets its own encryptor,
                // serialiser, file helper and hasher.
                Mvx.RegisterType<IOfflineTrackEncryptor, BackgroundAudio.ClientSpecific.OfflineTrackEncryptor>();
                Mvx.RegisterType<ISerialiser, BackgroundAudio.ClientSpecific.AndroidSerialiser>();
                Mvx.RegisterType<IFileOperations, BackgroundAudio.ClientSpecific.AndroidFileOperations>();
                Mvx.RegisterType<GarvaTo.Features.ClientSpecific.IHasher, BackgroundAudio.ClientSpecific.AndroidHasher>();

                base.RegisterForOffline();
            }
        }

        /// <summary>
        /// Copies the Android release string and device model into the shared IClientDetails
        /// instance; it needs IClientDetails to be registered already.
        /// </summary>
        private void SetupClientDetailsUserAgent()
        {
            var clientDetails = Mvx.Resolve<IClientDetails>();

            clientDetails.OsVersion = Android.OS.Build.VERSION.Release;
            clientDetails.ModelName = Android.OS.Build.Model;
        }
    }
}

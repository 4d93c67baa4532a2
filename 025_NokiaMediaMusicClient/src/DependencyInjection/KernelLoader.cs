using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core.Data;
using Nokia.Media.AudioAgent.Core.Models.Caching;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Media.MusicClient.Models.Device;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Media.MusicClient.Models.Library;
using Nokia.Media.MusicClient.Models.NetPromoterScore;
using Nokia.Media.MusicClient.Models.Payment;
using Nokia.Media.MusicClient.Models.VoiceCommands;
using Nokia.Media.MusicClient.ViewModels.Radio;
using Nokia.OPE.OpeUI.General;
using Nokia.Utilities;
using Nokia.Utilities.ImageCache;
using Nokia.Utilities.Phone;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Device;
using Nokia.Utilities.Serialisation;
using Nokia.Utilities.TileRenderer;
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Utilities.Phone.Core.Location;

    /// <summary>
    /// The kernel loader class contains the wiring for the meta object layer
    /// </summary>
    [CoverageExcludeAttribute]
    public static partial class KernelLoader
    {
        #region Properties

        /// <summary>
        /// Gets a value indicating whether the kernel loader has delay loaded.
        /// </summary>
        /// <value>
        /// <c>true</c> if [has delay loaded]; otherwise, <c>false</c>.
        /// </value>
        public static bool HasDelayLoaded { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the kernel loader has loaded.
        /// </summary>
        /// <value>
        /// <c>true</c> if [has loaded]; otherwise, <c>false</c>.
        /// </value>
        public static bool HasLoaded { get; private set; }

        /// <summary>
        /// Set before any component starts, so the delayed stage and shutdown can tell which
        /// feature set was loaded.
        /// </summary>
        public static KernelLoaderFeatureSet LoadedFeatureSet { get; private set; }

        /// <summary>
        /// Property used to keep track of whether the initialise components method has already been called on other threads.
        /// </summary>
        private static bool IsLoading  { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Runs once per process. Full and GigFinderDrilldown start every first-stage service,
        /// Diagnostics starts only the account proxy, and any other value throws after IsLoading
        /// has already been set.
        /// </summary>
        public static void InitialiseComponents(KernelLoaderFeatureSet kernelLoaderFeatureSet, bool fromApplicationActivation)
        {
            // A second call made while loading is still under way returns quietly instead of
            // throwing.
            if (IsLoading)
            {
                return;
            }
            IsLoading = true;

            // A call made after loading has finished throws, unlike a call made while loading is
            // in progress.
            LoadedCheck();

            // Set the value here so that the delayed initialisation can determine whether it is required or not.
            LoadedFeatureSet = kernelLoaderFeatureSet;

            switch (kernelLoaderFeatureSet)
            {
                case KernelLoaderFeatureSet.Full:
                case KernelLoaderFeatureSet.GigFinderDrilldown:
                    InitialiseAllComponents(fromApplicationActivation);
                    break;
                case KernelLoaderFeatureSet.Diagnostics:
                    InitialiseDiagnosticsComponents();
                    break;
                default:
                    // IsLoading stays true after this throw, so every later call returns early and
                    // nothing is loaded.
                    throw new InvalidOperationException(string.Format("Unknown KernelLoaderFeatureSet: {0}", kernelLoaderFeatureSet));
            }

            // Stays false if a component throws, and IsLoading then also stays true.
            HasLoaded = true;
            IsLoading = false;
        }

        /// <summary>
        /// Runs the second stage only for the Full feature set. It still marks the delayed stage as
        /// done for the other sets, so it can never run twice.
        /// </summary>
        public static void InitialiseDelayedComponents()
        {
            // The flag is set before any work starts, so a failure in the worker still blocks a
            // retry.
            DelayLoadedCheck();

            if (LoadedFeatureSet == KernelLoaderFeatureSet.Full)
            {
                InitialiseDelayedComponentsWorker();
            }
        }


        /// <summary>
        /// Used to Shutdown any service which doesn't have a shutdown hook in the service classes.
        /// This method is only run in response to shutting down an application and not when 
        /// transitioning from active to tomb
        /// </summary>
        public static void ShutdownComponents()
        {
            // The download pipeline is only created in the Full and GigFinderDrilldown sets, and
            // only Full shuts it down here.
            if (LoadedFeatureSet == KernelLoaderFeatureSet.Full)
            {
                Kernel_DownloadPipeline.Get().Shutdown();
            }
        }

        private static void DelayLoadedCheck()
        {
            // ensure the meta object layer initialisation only happens once.
            if (HasDelayLoaded)
            {
                throw new InvalidOperationException("KernelLoader has already executed.");
            }

            HasDelayLoaded = true;
        }

        private static void InitialiseAllComponents(bool fromApplicationActivation)
        {
            // Chain of dependencies must be preserved.

            // Ensure header request for the application is set so that first API call can succeed.
            Kernel_ApplicationDispatcherService.Get();

            // Initialise Download Pipeline Service
            Kernel_DownloadPipeline.Get();

            // Resolved on the calling thread so that the background refresh works on an instance
            // that already exists.
            IDeviceIdentifiers deviceIdentifiers = Kernel_DeviceIdentifiers.Get();
            Task.Run(() => deviceIdentifiers.Refresh(false));

            // Runs synchronously, before the background tasks, so that its subscriber is attached
            // ahead of any sign-in attempt.
            StoreInitilization();

            Task.Run(() => InitialiseImageCache());

            Task.Run(async () => await Kernel_CommonDataContext.Get().InitialiseAsync().ConfigureAwait(false));

            Utils.RegisterSerialisableType(typeof(NoaSsoIntegration));

            // instantiate the analytics
            Task.Run(() =>
            {
                IMusicClientAnalytics analytics = Kernel_MusicClientAnalytics.Get();
                analytics.Initialise();
            });

            Task.Run(async () => await Kernel_FavouriteArtistImageModel.Get().GenerateFavouriteArtistImage().ConfigureAwait(false));

            // Runs only on a cold launch. On activation the platform raises its own lifecycle
            // events, so the launching notice is sent only here.
            if (!fromApplicationActivation)
            {
                ApplicationState applicationState = Kernel_ApplicationState.Get() as ApplicationState;
                if (applicationState != null)
                {
                    // notify all the services which are listening on `ApplicationState.Launching`
                    applicationState.TriggerLaunching(new Microsoft.Phone.Shell.LaunchingEventArgs());
                }
            }
        }

        /// <summary>
        /// When the welcome prompt is showing, the store is not initialised at all, so entitlements
        /// are never set up from here.
        /// </summary>
        public static void StoreInitilization()
        {
            // Listen to the StoreChanged event from the Store Settings class to
            // determine when the store properties we need have been fetched.
            // When fetched, they are immediately available via getters.
            // ORDER IS IMPORTANT HERE!!  Store Settings MUST be the last thing that attaches to the Store 
            // changed event or some subscribers will not get notified before the sign in attempt
            if (!ViewModelLocator.FirstTimeUseViewModel.ShowWelcomePrompt)
            {
                IStoreSettings storeSettings = Kernel_StoreSettings.Get();
                // Must be attached before Initialise, or a store change raised while it runs would
                // be missed.
                storeSettings.StoreChanged += new EventHandler(OnStoreChanged);
                storeSettings.Initialise();
            }
        }

        private static void InitialiseDelayedComponentsWorker()
        {
            // Start up the authentication service and attempt to auth at launch
            Task noaInit = Task.Run(() =>
            {
                INokiaAccountProxy proxy = Kernel_NokiaAccountProxy.Get();
                proxy.Initialise(false);
            });

            // only initialise voice command model once app is delay loaded( more of the DI framework is loaded)
            VoiceCommandModel.RegisterVoiceCommands();

            // trigger the geo-position
            Task.Run(async () =>
            {
                await Kernel_GeoProvider.Get().RequestPositionAsync().ConfigureAwait(false);
            });

            // Force the retrieval of the net promoter score trigger model to register the 
            // class to the services through the constructor.
            Task.Run(() => Kernel_NetPromoterScoreTriggerModel.Get());

            // The handler is attached before Initialise so that the Initialised event cannot fire
            // unobserved.
            Task.Run(() =>
            {
                // Initialise download pipelines
                Kernel_DownloadPipeline.Get().Initialised += (s, e) =>
                {
                    // Request the Radio Stations for cache validation.
                    Kernel_OfflineRadio.Get().CheckStationsAndRefreshAsync();
                };
                Kernel_UpdateManager.Get().CheckForUpdate(); // Re-check update on each loading to ensure it's up-to-date.
                Kernel_DownloadPipeline.Get().Initialise();
                Kernel_ImageCachePipeline.Get().PurgeUnusedImageCache();
            });

            Task.Run(() => Kernel_PlayHistoryModel.Get().SlimDownRecentlyPlayedTrackHistory());
            Task.Run(() => Kernel_PushNotifications.Get().Initialise());

            Task.Run(() =>
                {
                    Kernel_ClientLogSender.Get().Initialise();
                    Kernel_ClientLogSender.Get().SendLogs();
                });

            // Force the retrieval of the signin manager so that it will be launched at some
            // point regardless of whether it was a voice command which was called.
            // Must call after AccountService init since it needs the access token.
            // Don't wait for this to be completed since this is background task.
            Task.Run(async () =>
            {
                // The sign-in check needs the access token that the account proxy initialisation
                // provides.
                await noaInit.ConfigureAwait(false);
                Kernel_SignInManager.Get().EnsureValidAuthenticatedSession(null, null, true);
            });

            Task.Run(async () =>
            {
                // Media library must be refreshed which will ensure the subscription is initialised.
                IMediaLibraryScanner mediaLibraryScanner = Kernel_MediaLibraryScanner.Get();
                await mediaLibraryScanner.Initialise().ConfigureAwait(false);
            });

            // Clean Image and Track Caches if necessary
            Task.Run(async () =>
            {
                // The cleanups are awaited one after another, so the three cache types are never
                // cleaned at the same time.
                await Kernel_MediaCache.Get().CleanUp<PackshotImageCacheItem>(ItemCacheType.PackshotImage).ConfigureAwait(false);
                await Kernel_MediaCache.Get().CleanUp<TrackCacheItem>(ItemCacheType.Track).ConfigureAwait(false);
                await Kernel_MediaCache.Get().CleanUp<PlayerBackgroundCacheItem>(ItemCacheType.PlayerBackground).ConfigureAwait(false);
            });

            // Update radio station count
            Task.Run(() =>
            {
                // The order relative to the radio refresh is not enforced, so this count may come
                // from before that refresh.
                IList<RadioOfflineViewModelEntry> offlineRadios = Kernel_OfflineRadio.Get().OfflineStations;

                IMusicClientAnalytics analytics = Kernel_MusicClientAnalytics.Get();
                analytics.LogApplicationStatistics(Kernel_MediaLibrary.Get().SongCount, offlineRadios.Count);
            });
        }

        /// <summary>
        /// Runs synchronously, unlike the Full path, where the account proxy is initialised on a
        /// background task.
        /// </summary>
        private static void InitialiseDiagnosticsComponents()
        {
            // in diagnostics mode the only features required are authentication and logging services.
            INokiaAccountProxy proxy = Kernel_NokiaAccountProxy.Get();
            proxy.Initialise(false);
        }
        
        private static void InitialiseImageCache()
        {
            ISerialiser serialiser = Kernel_Serialiser.Get();
            // The shared folder must exist before the tile renderer can serialise into it.
            serialiser.EnsureSharedShellFolderExists();
            IImageCachePipeline imageCachePipeline = Kernel_ImageCachePipeline.Get();
            TileRenderer8.CacheStoreImageEngine = imageCachePipeline;
            TileRenderer8.Serialiser = serialiser;
        }

        private static void LoadedCheck()
        {
            // ensure the meta object layer initialisation only happens once.
            if (HasLoaded)
            {
                throw new InvalidOperationException("KernelLoader has already executed.");
            }
        }

        private static void OnStoreChanged(object sender, EventArgs e)
        {
            // ensure the StoreChanged event is only listened to once.
            IStoreSettings storeSettings = Kernel_StoreSettings.Get();
            // Removing a new delegate works because delegate equality compares the target and the
            // method, so this handler runs only on the first store change.
            storeSettings.StoreChanged -= new EventHandler(OnStoreChanged);

            // Initialise the user entitlements so that the pro flag is correctly setup for the remainder of the application.
            IDeviceEntitlements deviceEntitlements = Kernel_DeviceEntitlements.Get();
            deviceEntitlements.Initialise();
            IUserEntitlements userEntitlements = Kernel_UserEntitlements.Get();
            // This is finished in SignInAttemptCompleted, once the first sign-in attempt has
            // completed.
            userEntitlements.BeginInitialisation();

            // Wire into the SignInAttemptCompleted event to continue the Entitlement initialisation process.
            ISignInManager signInManager = Kernel_SignInManager.Get();
            // This is attached on the first store change only, so any sign-in that completes
            // before then is not seen.
            signInManager.SignInAttemptCompleted += new VoidDelegate(SignInAttemptCompleted);
        }

        private static void SignInAttemptCompleted()
        {
            ISignInManager signInManager = Kernel_SignInManager.Get();
            // Detaches itself so that entitlement initialisation completes only once.
            signInManager.SignInAttemptCompleted -= new VoidDelegate(SignInAttemptCompleted);

            IUserEntitlements userEntitlements = Kernel_UserEntitlements.Get();
            userEntitlements.CompleteInitialisation();
        }
        #endregion
    }
}

using Android.Content;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Core;
using Cirrious.CrossCore.IoC;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.CrossCore.Droid.Platform;
using GarvaTo.Droid.BackgroundAudio.Auto;
using GarvaTo.Droid.BackgroundAudio.ClientSpecific;
using GarvaTo.Features;
using GarvaTo.Features.Analytics;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Playback;
using GarvaTo.Features.Thumbs;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Droid.BackgroundAudio
{
    /// <summary>
    /// Container of the background audio process. The app's own registrations are reused (the same
    /// music client, account, store configuration and databases), then the pieces that only the
    /// player side has: the media player, the like/dislike model, the media session and the car
    /// package check.
    /// </summary>
    public class AndroidSetup
    {
        private readonly Context _applicationContext;

        public AndroidSetup(Context applicationContext)
        {
            _applicationContext = applicationContext;
        }

        public IMvxIoCProvider Container { get; private set; }

        /// <summary>
        /// Whether this process is the playback process (set up here rather than by the app's Setup).
        /// </summary>
        public static bool InPlaybackProcess { get; private set; }

        public void Setup()
        {
            InPlaybackProcess = true;
            Container = MvxSimpleIoCContainer.Initialize();

            Logger.CreateDefaultLogger(null);
            Logger.Critical("BackgroundAudio", "==================== Background audio starting ====================");

            Mvx.RegisterSingleton<Context>(_applicationContext);
            Mvx.RegisterSingleton<IMvxMainThreadDispatcher>(new MvxAndroidMainThreadDispatcher());
            Mvx.RegisterSingleton<IMvxAndroidCurrentTopActivity>(new MvxAndroidCurrentTopActivity());

            var register = new AndroidDependenciesRegister();
            register.RegisterForOffline();
            register.RegisterCommon();

            // The player side holds the like/dislike state itself; the app reaches it through
            // PreferencesService.
            Mvx.RegisterSingleton<IThumbs>(() => new PreferencesModel(Mvx.Resolve<ICurrentStoreConfiguration>()));
            Mvx.RegisterSingleton<IMediaPlayer>(() => new MediaPlayerController(_applicationContext));
            Mvx.LazyConstructAndRegisterSingleton<IBacgkroundTimingCollectionFactory, BackgroundTimingCollectorFactory>();
            Mvx.LazyConstructAndRegisterSingleton<IMediaSessionHolder, MediaSessionHolder>();
            Mvx.LazyConstructAndRegisterSingleton<IPackageValidator, PackageValidator>();
        }

        public void RegisterInstance<T>(T instance)
            where T : class
        {
            Mvx.RegisterSingleton<T>(instance);
        }
    }
}

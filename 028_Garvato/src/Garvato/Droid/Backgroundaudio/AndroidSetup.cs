using Android.Content;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Core;
using Cirrious.CrossCore.IoC;
using Cirrious.MvvmCross.Droid.Views;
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

        public void Setup()
        {
            Container = MvxSimpleIoCContainer.Initialize();

            Logger.CreateDefaultLogger(null);
            Logger.Critical("BackgroundAudio", "==================== Background audio starting ====================");

            Container.RegisterSingleton<Context>(_applicationContext);
            Container.RegisterSingleton<IMvxMainThreadDispatcher>(new MvxAndroidMainThreadDispatcher());

            var register = new AndroidDependenciesRegister();
            register.RegisterForOffline();
            register.RegisterCommon();

            // The player side holds the like/dislike state itself; the app reaches it through
            // PreferencesService.
            Container.RegisterSingleton<IThumbs>(() => new PreferencesModel(Mvx.Resolve<ICurrentStoreConfiguration>()));
            Container.RegisterType<IMediaPlayer>(() => new MediaPlayerController(_applicationContext));
            Container.LazyConstructAndRegisterSingleton<IBacgkroundTimingCollectionFactory, BackgroundTimingCollectorFactory>();
            Container.LazyConstructAndRegisterSingleton<IMediaSessionHolder, MediaSessionHolder>();
            Container.LazyConstructAndRegisterSingleton<IPackageValidator, PackageValidator>();
        }

        public void RegisterInstance<T>(T instance)
            where T : class
        {
            Container.RegisterSingleton<T>(instance);
        }
    }
}

using Android.Content;

namespace GarvaTo.Droid.BackgroundAudio
{
    /// <summary>
    /// One background setup per process: the first service of the background audio process to
    /// start builds the container, later ones find it ready.
    /// </summary>
    public sealed class BackgroundSetupSingleton
    {
        private static readonly object Lock = new object();
        private static BackgroundSetupSingleton _instance;

        private readonly AndroidSetup _setup;
        private bool _initialized;

        private BackgroundSetupSingleton(Context applicationContext)
        {
            _setup = new AndroidSetup(applicationContext);
        }

        public static BackgroundSetupSingleton EnsureSingletonAvailable(Context applicationContext)
        {
            lock (Lock)
            {
                return _instance ?? (_instance = new BackgroundSetupSingleton(applicationContext));
            }
        }

        public AndroidSetup Setup
        {
            get { return _setup; }
        }

        public void EnsureInitialized()
        {
            lock (Lock)
            {
                if (_initialized)
                {
                    return;
                }

                _setup.Setup();
                _initialized = true;
            }
        }
    }
}

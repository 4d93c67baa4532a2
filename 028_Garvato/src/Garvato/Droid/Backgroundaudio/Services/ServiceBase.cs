using Android.App;

namespace GarvaTo.Droid.BackgroundAudio.Services
{
    /// <summary>
    /// Base of the services that run in the background audio process: the process' container is
    /// set up before the service does anything else.
    /// </summary>
    public abstract class ServiceBase : Service
    {
        public override void OnCreate()
        {
            base.OnCreate();

            // Everything a background service resolves is registered by the background setup, which
            // runs once per process whichever service starts first.
            BackgroundSetupSingleton.EnsureSingletonAvailable(ApplicationContext).EnsureInitialized();
        }
    }
}

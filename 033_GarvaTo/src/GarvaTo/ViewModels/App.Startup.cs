using System.Threading.Tasks;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.ViewModels
{
    /// <summary>
    /// The start-up work that runs beside the first screen once the container is filled.
    /// </summary>
    public abstract partial class App
    {
        /// <summary>
        /// Gets the start-up work: applying the saved (enhanced) logging level (the analytics engine and
        /// InitializeAsync run after the app's initialisation, see BuildAppStartupTask).
        /// </summary>
        protected Task AppStartupTask { get; private set; }

        private void BuildAppStartupTask()
        {
            // After the app has started (AppInitialisation's delayed work): the analytics engine, the terms' dates
            // (the accepted one stamped on a first start, the latest issued one fetched) and the rest of the
            // client's start-up (error logs, MyMix prefetch, cached push events).
            Cirrious.CrossCore.Mvx.Resolve<GarvaTo.Features.Startup.IAppInitialisation>().RegisterPostInitialisations(new System.Func<Task>[]
            {
                () => Cirrious.CrossCore.Mvx.Resolve<GarvaTo.Features.Analytics.IAnalyticsEngine>().InitialiseAsync(),
                () => Cirrious.CrossCore.Mvx.Resolve<GarvaTo.Features.TermsAndConditions.ITermsAndConditionsManager>().InitialiseAsync(),
                InitializeAsync
            });
            AppStartupTask = Task.Run(async () =>
            {
                _initializationStarted.Set();
                await CreatePostInitaliseTask().ConfigureAwait(false);
            });
            AppStartupTask.ContinueWith(
                task => Logger.Error(this, "App start-up work failed: {0}", task.Exception),
                TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}

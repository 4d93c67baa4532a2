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
        /// Gets the start-up work: applying the saved (enhanced) logging level.
        /// </summary>
        protected Task AppStartupTask { get; private set; }

        private void BuildAppStartupTask()
        {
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

using System.Threading.Tasks;
using Nokia.Music.Features.Utilities.Logging;

namespace Nokia.Music.ViewModels
{
    /// <summary>
    /// The start-up work that runs beside the first screen once the container is filled.
    /// </summary>
    public abstract partial class App
    {
        /// <summary>
        /// Gets the start-up work: the saved log level first, so the rest logs at it, then the
        /// error log processor and the analytics engine together.
        /// </summary>
        protected Task AppStartupTask { get; private set; }

        private void BuildAppStartupTask()
        {
            this.AppStartupTask = Task.Run(async () =>
            {
                this._initializationStarted.Set();
                await this.ApplyConfiguredLogLevelAsync().ConfigureAwait(false);
                await Task.WhenAll(InitializeErrorLoggingAsync(), InitializeAnalyticsAsync()).ConfigureAwait(false);
            });
            this.AppStartupTask.ContinueWith(
                task => Logger.Error(this, "App start-up work failed: {0}", task.Exception),
                TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}

/*
 * Runs the same update flow with no toasts: the callback reinstalls background tasks, traces the
 * result and completes the deferral, while Run traces its own entry and exit.
 */
using Windows.ApplicationModel.Background;
using Nokia.DeviceHub.Service.Updater;
using Nokia.DeviceHub.Common;

namespace DeviceHub.Update
{
    public sealed class PreInstallTask : IBackgroundTask
    {
        public void Run(IBackgroundTaskInstance taskInstance)
        {
            Tracer.Trace(">>>");
            BackgroundTaskDeferral deferral = taskInstance.GetDeferral();

            BackgroundTaskApi updater = new BackgroundTaskApi();

            updater.UpdateCompleteAction = delegate
            {
                updater.InstallBackgroundTasks();
                Tracer.Trace("service update result=" + updater.UpdateResult);
                deferral.Complete();
            };

            updater.UpdateIfNeeded();
            // Marks the end of Run itself; the task lasts until the callback completes the
            // deferral.
            Tracer.Trace("<<<");
        }
    }
}

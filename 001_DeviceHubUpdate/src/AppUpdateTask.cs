/*
 * Runs a service update as a background task: it shows a start toast, then starts the update, and
 * the completion callback reinstalls background tasks, traces the result, shows a restart or
 * result toast and ends the task.
 */
using Windows.ApplicationModel.Background;
using Nokia.DeviceHub.Service.Updater;
using Nokia.DeviceHub.Common;
using BackgroundTaskHelper;

namespace DeviceHub.Update
{
    public sealed class AppUpdateTask : IBackgroundTask
    {
        public void Run(IBackgroundTaskInstance taskInstance)
        {
            // The deferral is completed only inside the callback, so the task stays alive after
            // Run returns until the update finishes.
            BackgroundTaskDeferral deferral = taskInstance.GetDeferral();

            BackgroundTaskApi updater = new BackgroundTaskApi();

            updater.ShowStartToast();

            // Set before UpdateIfNeeded so the callback is in place when the update completes.
            updater.UpdateCompleteAction = delegate
            {
                updater.InstallBackgroundTasks();
                UpdateStatus result = updater.UpdateResult;
                Tracer.Trace("service update result=" + result);

                if (updater.UpdateServiceConfig())
                {
                    BgStringResources stringRes = new BgStringResources();
                    string msgRestartPhone = stringRes.Text("NLNokiaDeviceHubRestartToastText");
                    updater.ShowToast(msgRestartPhone);
                }
                else
                {
                    updater.ShowCompletedToast(result.ToString());
                }

                deferral.Complete();
            };

            updater.UpdateIfNeeded();
        }
    }
}

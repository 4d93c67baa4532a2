/*
 * Drives a service update from a background task. The constructor builds a service through
 * Factory, passing itself as app state, and gets an update manager for it. UpdateIfNeeded either
 * starts the install, passing itself as the callback whose UpdateCompleted records the status, or
 * fires UpdateCompleteAction at once. That action must be assigned before either path runs.
 */
namespace Nokia.DeviceHub.Service.Updater
{
    using System;
    using System.Diagnostics;
    using BackgroundTask;
    using Common;
    using Windows.Data.Xml.Dom;
    using Windows.UI.Notifications;

    public sealed class BackgroundTaskApi : IAppState, IUpdaterCallback
    {
        private readonly UpdateManager _updateManager;

        public Action UpdateCompleteAction;

        /// <summary>
        /// Stays UpdateNotNeeded unless UpdateCompleted reports a status.
        /// </summary>
        public UpdateStatus UpdateResult { get; private set; }

        public BackgroundTaskApi()
        {
            Tracer.Trace("");
            var factory = new Factory();
            var service = factory.BuildService(new DHPeerFinder(), this);
            UpdateResult = UpdateStatus.UpdateNotNeeded;
            _updateManager = new Factory().GetManager(service, new Guid());
        }

        public AppState ApplicationState
        {
            // Fixed value, so the service built with this object always sees Updating.
            get { return AppState.Updating; }
        }

        public void UpdateCompleted(UpdateStatus status)
        {
            Tracer.Trace("UpdateCompleted, status=" + status);
            UpdateResult = status;
            // Invoked without a null check, so the caller must have assigned it.
            UpdateCompleteAction.Invoke();
        }


        public void UpdateIfNeeded()
        {
            Tracer.Trace(">>>");
            if (_updateManager.NeedToUpdate())
            {
                Tracer.Trace("Updating");
                _updateManager.InstallUpdateAndStartService(this);
            }
            else
            {
                UpdateCompleteAction.Invoke();
            }

            Tracer.Trace("<<<");
        }

        public void InstallBackgroundTasks()
        {
            Tracer.Trace(">>>");
            var tasks = new TaskInstaller();
            tasks.Install();
            Tracer.Trace("<<<");
        }

        /// <summary>
        /// Returns whether a reboot is needed, not whether the config update succeeded; that result
        /// is only traced.
        /// </summary>
        public bool UpdateServiceConfig()
        {
            Tracer.Trace("");
            bool res = _updateManager.UpdateServiceConfig();
            Tracer.Trace("UpdateServiceConfig return=" + res);
            return _updateManager.NeedToReboot();
        }

        public void ShowToast(string text)
        {
            SendToast(text);
        }

        public void ShowStartToast()
        {
            Tracer.Trace("Starting upgrade");
        }

        public void ShowCompletedToast(string text)
        {
            Tracer.Trace("upgrade completed=" + text);
        }

        /// <summary>
        /// Fills the single text element of the one-line toast template with the message and shows
        /// it through the app's default notifier.
        /// </summary>
        private static void SendToast(string message)
        {
            var toastXml = ToastNotificationManager.GetTemplateContent(ToastTemplateType.ToastText01);

            XmlNodeList textElements = toastXml.GetElementsByTagName("text");
            textElements[0].InnerText = message;

            toastXml.SelectSingleNode("/toast");
            var toast = new ToastNotification(toastXml);
            // Show the toast
            ToastNotificationManager.CreateToastNotifier().Show(toast);
        }
    }
}

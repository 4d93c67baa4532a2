namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    /// <summary>
    /// Showing notification to LaunchedApp about the update.
    /// </summary>
    public class AppSWNotificationLauncher : IAppSWNotificationLauncher
    {
        /// <summary>
        /// Every hook starts with IsMessageNeeded returning false, so no update message shows until
        /// a caller replaces it.
        /// </summary>
        public AppSWNotificationLauncher()
        {
            // DoAction is left null, so callers must check IsMessageNeeded before invoking it.
            this.FirmwareUpdate = new NotificationAction()
            {
                IsMessageNeeded = () => { return false; }
            };
           
            this.ExtraInfoUpdate = new NotificationAction()
            {
                IsMessageNeeded = () => { return false; }
            };

            this.RestartPhoneUpdate = new NotificationAction()
            {
                IsMessageNeeded = () => { return false; }
            };
            this.WindowsVersionUpdate = new NotificationAction()
            {
                IsMessageNeeded = () => { return false; }
            };

            this.AppUpdate = new NotificationAction()
            {
                IsMessageNeeded = () => { return false; }
            };
        }
        /// <summary>Firmware update notification. </summary>
        public NotificationAction FirmwareUpdate { get; private set; }

        /// <summary>Extra info app software update notification action. </summary>
        public NotificationAction ExtraInfoUpdate { get; private set; }

        /// <summary> Restart phone update notification action. </summary>
        public NotificationAction RestartPhoneUpdate { get; private set; }

        /// <summary> Windows version update notification action.</summary>
        public NotificationAction WindowsVersionUpdate { get; private set; }

        /// <summary>Application update notification. </summary>
        public NotificationAction AppUpdate { get; private set; }
    }
}

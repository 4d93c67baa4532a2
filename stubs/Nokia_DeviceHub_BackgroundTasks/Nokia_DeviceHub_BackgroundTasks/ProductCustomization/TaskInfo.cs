// Stand-in for the background tasks component's table of the tasks the app installs.
namespace Nokia_DeviceHub_BackgroundTasks.ProductCustomization
{
    public static class TaskInfo
    {
        private const string Trigger = "x_Nokia.DeviceHub.AppRpcServer.";

        public static readonly BgTaskInfo LaunchTaskInfo = new BgTaskInfo { Name = "DeviceHubLaunchTask", EntryPoint = "Nokia_DeviceHub_BackgroundTasks.LaunchTask", TriggerString = Trigger, TriggerExtension = "Launch" };
        public static readonly BgTaskInfo BatteryTaskInfo = new BgTaskInfo { Name = "DeviceHubBatteryTask", EntryPoint = "Nokia_DeviceHub_BackgroundTasks.BatteryTask", TriggerString = Trigger, TriggerExtension = "Battery" };
        public static readonly BgTaskInfo NotificationTaskInfo = new BgTaskInfo { Name = "DeviceHubNotificationTask", EntryPoint = "Nokia_DeviceHub_BackgroundTasks.NotificationTask", TriggerString = Trigger, TriggerExtension = "Notification" };
    }
}

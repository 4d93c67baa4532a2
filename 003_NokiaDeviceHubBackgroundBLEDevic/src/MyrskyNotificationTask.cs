using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia_DeviceHub_BackgroundTasks;
using Nokia_DeviceHub_ServiceWinPRT;
using Windows.ApplicationModel.Background;

namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    /// <summary>
    /// The background task that passes the phone's notification events on to the paired, connected charging plates
    /// (DeviceType Myrsky) through MyrskyNotifier. The trigger details name the event:
    /// "missed-call" and "app-notification APPID" (plates listening for app notifications; the app must be one of the
    /// plate's NotificationApps), "battery-low" / "battery-ok" (plates listening for the phone's battery),
    /// "cleared" (indications off), "night-mode" (the night-mode check alone).
    /// Whatever the event, the notifier then applies night mode (NightModeRange, when IsNightModeEnabled).
    /// </summary>
    public sealed class MyrskyNotificationTask : IBackgroundTask
    {
        private const string PlateType = "Myrsky";

        public void Run(IBackgroundTaskInstance taskInstance)
        {
            var deferral = taskInstance.GetDeferral();
            try
            {
                NotifyAsync(taskInstance.TriggerDetails as string).Wait();
            }
            finally
            {
                deferral.Complete();
            }
        }

        /// <summary>Sends the event to every connected plate; returns the plates notified.</summary>
        public static async Task<IList<string>> NotifyAsync(string trigger)
        {
            string[] words = (trigger ?? string.Empty).Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            string name = words.Length > 0 ? words[0].ToLowerInvariant() : "night-mode";
            string argument = words.Length > 1 ? words[1].Trim() : string.Empty;

            var registry = new RegistryManager();
            var notified = new List<string>();
            foreach (string address in registry.GetDevices().ToList())
            {
                IDictionary<string, string> values = registry.GetDeviceProperties(address);
                if (Value(values, ExtendedDeviceProperties.DeviceTypeKey) != PlateType || Value(values, "IsConnected") != "1")
                {
                    continue;
                }

                var device = new BackgroundNotificationDevice(address, NotificationsFor(name, argument, values), IsNightMode(values), new RegistryDevicePropertySet(values));
                Logger.Info("MyrskyNotificationTask " + name + " -> " + address);
                await new MyrskyNotifier().NotifyDevice(new BLEDeviceCreator(), device);
                notified.Add(address);
            }
            return notified;
        }

        private static List<INotification> NotificationsFor(string name, string argument, IDictionary<string, string> values)
        {
            var list = new List<INotification>();
            bool appListener = Value(values, ExtendedDeviceProperties.IsApplicationNotificationListenerKey) == "1";
            bool batteryListener = Value(values, ExtendedDeviceProperties.IsPhoneBatteryListenerKey) == "1";
            switch (name)
            {
                case "missed-call":
                    if (appListener) list.Add(new Notification(NotificationType.MissedCall, 1));
                    break;
                case "app-notification":
                    if (appListener && ChosenApps(values).Contains(argument, StringComparer.OrdinalIgnoreCase))
                    {
                        list.Add(new Notification(NotificationType.ApplicationNotification, 1));
                    }
                    break;
                case "battery-low":
                    if (batteryListener) list.Add(new Notification(NotificationType.MissedCall, 1));
                    break;
                case "battery-ok":
                    list.Add(new Notification(NotificationType.MissedCall, 0));
                    break;
                case "cleared":
                    list.Add(new Notification(NotificationType.MissedCall, 0));
                    list.Add(new Notification(NotificationType.ApplicationNotification, 0));
                    break;
            }
            return list;
        }

        /// <summary>The app ids of the plate's NotificationApps value ("slot:appId;..."; "0" when none is chosen).</summary>
        private static IEnumerable<string> ChosenApps(IDictionary<string, string> values)
        {
            return Value(values, ExtendedDeviceProperties.NotificationsAppsKey)
                .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(entry => entry.Substring(entry.IndexOf(':') + 1));
        }

        private static bool IsNightMode(IDictionary<string, string> values)
        {
            if (Value(values, ExtendedDeviceProperties.IsNightModeEnabledKey) != "1")
            {
                return false;
            }
            return new TimeService().GetNightModeFromString(Value(values, ExtendedDeviceProperties.NightModeRange)).IsNightMode();
        }

        private static string Value(IDictionary<string, string> values, string key)
        {
            string value;
            return values.TryGetValue(key, out value) && value != null ? value : string.Empty;
        }
    }
}

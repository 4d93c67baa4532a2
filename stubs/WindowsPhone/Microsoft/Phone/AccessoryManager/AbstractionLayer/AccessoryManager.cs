// Stand-in for the phone's accessory manager: the apps installed on the phone that send toast notifications
// (from the "id|name" lines of the file DEVICEHUB_PHONE_APPS names, else five built-in apps), the app's
// registration as the accessory app and the notification kinds it asked for.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Phone.AccessoryManager.AbstractionLayer
{
    public static class AccessoryManager
    {
        public static bool IsRegistered { get; private set; }

        public static int EnabledNotificationTypes { get; private set; }

        public static string RegisterAccessoryApp()
        {
            IsRegistered = true;
            return "accessory-app";
        }

        public static void EnableAccessoryNotificationTypes(int types)
        {
            EnabledNotificationTypes = types;
        }

        public static IDictionary<string, AppNotificationInfo> GetApps()
        {
            var apps = new Dictionary<string, AppNotificationInfo>();
            var file = Environment.GetEnvironmentVariable("DEVICEHUB_PHONE_APPS");
            var lines = !string.IsNullOrEmpty(file) && File.Exists(file)
                ? File.ReadAllLines(file)
                : new[]
                {
                    "{5B04B775-356B-4AA0-AAF8-6491FFEA5611}|Messaging",
                    "{5B04B775-356B-4AA0-AAF8-6491FFEA5612}|Mail",
                    "{5B04B775-356B-4AA0-AAF8-6491FFEA5613}|Calendar",
                    "{5B04B775-356B-4AA0-AAF8-6491FFEA5615}|Social",
                    "{5B04B775-356B-4AA0-AAF8-6491FFEA5616}|Weather"
                };
            foreach (var line in lines)
            {
                var parts = line.Split('|');
                if (parts.Length == 2 && parts[0].Trim().Length > 0)
                {
                    apps[parts[0].Trim()] = new AppNotificationInfo { Id = parts[0].Trim(), Name = parts[1].Trim() };
                }
            }
            return apps;
        }
    }
}

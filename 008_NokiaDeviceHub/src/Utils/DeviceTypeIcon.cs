using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Utils
{
    /// <summary>
    /// The icon of each device type: the application resource "&lt;Type&gt;Icon" where App.xaml defines one,
    /// else the type's image under /Assets/DeviceTypes.
    /// </summary>
    public static class DeviceTypeIcon
    {
        private static readonly Dictionary<DeviceType, string> icons = new Dictionary<DeviceType, string>();

        public static void LoadIcons(Array types, ResourceDictionary resources)
        {
            foreach (DeviceType type in types)
            {
                string key = type + "Icon";
                string path = resources != null && resources.Contains(key) ? resources[key] as string : null;
                icons[type] = path ?? "/Assets/DeviceTypes/" + type + ".png";
            }
        }

        public static string Get(DeviceType type)
        {
            string icon;
            return icons.TryGetValue(type, out icon) ? icon : "/Assets/DeviceTypes/" + DeviceType.Generic + ".png";
        }
    }
}

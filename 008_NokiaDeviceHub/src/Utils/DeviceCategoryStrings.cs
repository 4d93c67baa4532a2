using System.Collections.Generic;
using Nokia.DeviceHub.L10n.Resx;
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Utils
{
    /// <summary>
    /// Localized names of the device categories the device lists are grouped by.
    /// </summary>
    public static class DeviceCategoryStrings
    {
        private static readonly Dictionary<DeviceCategory, string> names = new Dictionary<DeviceCategory, string>();

        public static void LoadDeviceCategoryStrings()
        {
            names[DeviceCategory.Accessories] = AppResources.NLNokiaDeviceHubAccessoriesCategoryText;
            names[DeviceCategory.Phones] = AppResources.NLNokiaDeviceHubPhonesCategoryText;
            names[DeviceCategory.Computers] = AppResources.NLNokiaDeviceHubComputersCategoryText;
            names[DeviceCategory.Tablets] = AppResources.NLNokiaDeviceHubTabletsCategoryText;
            names[DeviceCategory.GameConsoles] = AppResources.NLNokiaDeviceHubGamesConsolesCategoryText;
            names[DeviceCategory.Displays] = AppResources.NLNokiaDeviceHubDisplaysCategoryText;
            names[DeviceCategory.Printers] = AppResources.NLNokiaDeviceHubPrintersCategoryText;
            names[DeviceCategory.Other] = AppResources.NLNokiaDeviceHubOthersCategoryText;
        }

        public static string Get(DeviceCategory category)
        {
            string name;
            return names.TryGetValue(category, out name) ? name : category.ToString();
        }
    }
}

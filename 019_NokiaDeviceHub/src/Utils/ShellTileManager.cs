/*
 * Builds and maintains Start tiles through the injected tile service. Each device gets an iconic
 * tile at the URI produced by the URI helper, and the app gets one flip tile that opens the main
 * page. Before a device tile is created or updated, the device's GUID, nickname and type are
 * written to the registry manager, keyed by its Bluetooth address. The device tile shows the
 * battery level as its count. The app tile's back summarizes how many Bluetooth devices are
 * connected or paired, using format strings supplied by the caller, and stores that count in local
 * settings.
 */
using Microsoft.Phone.Shell;
using Nokia.DeviceHub.BackgroundBLEDevices;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.AccessWrappers;
using Nokia.DeviceHub.Models.Implementation;
using Nokia.DeviceHub.Service.Implementation;
using Nokia.DeviceHub.Wrappers;
using Nokia_DeviceHub_ServiceWinPRT;
using System;
using System.Linq;
using Windows.Storage;

namespace Nokia.DeviceHub.Utils
{
    public class ShellTileManager
    {
        private IShellTileService shellTileService;
        private IUriHelper uriHelper;
        private DeviceTileIcons tileIcons;
        private IRegistryManager registryManager;

        public ShellTileManager(IShellTileService inShellTileService, IUriHelper inUriHelper, DeviceTileIcons inTileIcons, IRegistryManager inRegistryManager)
        {
            shellTileService = inShellTileService;
            uriHelper = inUriHelper;
            tileIcons = inTileIcons;
            registryManager = inRegistryManager;
        }

        /// <summary>
        /// Writes the registry entries first and then creates an iconic tile without wide support;
        /// nothing here checks whether the tile already exists.
        /// </summary>
        public void CreateTileFor(IDevice device)
        {
            UpdateRegistryFor(device);
            Tracer.Trace(uriHelper.MakeDeviceUri(device).ToString());
            shellTileService.Create(uriHelper.MakeDeviceUri(device), GetIconicTileDataFor(device), false);
        }

        /// <summary>
        /// Creates the app tile only once; if an app tile already exists, the call does nothing.
        /// The new tile supports the wide size.
        /// </summary>
        public void CreateTileForApp(DeviceList devices, string connectedStatus, string devicesConnected, string tileText)
        {
            if (TileExistsForApp())
                return;

            FlipTileData tileData = GetTileDataForTheAppTile(devices, connectedStatus, devicesConnected, tileText);
            shellTileService.Create(new Uri("/Pages/MainPage.xaml", UriKind.Relative), tileData, true);
        }

        /// <summary>
        /// Builds the app tile and also stores the connected count in settings as a side effect.
        /// connectedStatus is formatted with a device nickname and devicesConnected with a count.
        /// </summary>
        public FlipTileData GetTileDataForTheAppTile(DeviceList devices, string connectedStatus, string devicesConnected, string tileText)
        {
            int connectedCount = 0;
            string lastSuccessfullyConnectedDeviceName = null;
            // Only devices with a Bluetooth capability are counted, and only when they are
            // Connected or Paired; the nickname of the last matching device is kept for the
            // single-device text.
            foreach (IDevice device in devices)
            {
                GearAccessory gear = new GearAccessory(device);
                if (gear.BluetoothCapability != null)
                {
                    if (device.Status == AvailabilityStatusType.Connected || device.Status == AvailabilityStatusType.Paired)
                    {
                        connectedCount++;

                        lastSuccessfullyConnectedDeviceName = device.Nickname;
                    }
                }
            }

            ClearAppTileData(connectedCount.ToString());


            FlipTileData tileData = new FlipTileData();
            tileData.Title = tileText;
            // The front count is always zero, so the app tile never shows a badge number.
            tileData.Count = 0;

            // With 0 devices the back text is cleared. With 1 device the back shows its nickname.
            // With more, the back shows the count: for example 3 devices with a format "{0}
            // connected" give "3 connected".
            switch (connectedCount)
            {
                case 0:
                    tileData.BackTitle = string.Empty;
                    tileData.BackContent = string.Empty;
                    tileData.WideBackContent = string.Empty;
                    break;
                case 1:
                    // If the one counted device has a null nickname, the back fields are left at
                    // their defaults.
                    if (lastSuccessfullyConnectedDeviceName != null)
                    {
                        string nonZeroContent = ToTileTextFormat(string.Format(connectedStatus, lastSuccessfullyConnectedDeviceName));
                        tileData.BackTitle = tileText;
                        tileData.BackContent = nonZeroContent;
                        tileData.WideBackContent = nonZeroContent;
                    }
                    break;
                default:
                    tileData.BackTitle = tileText;
                    tileData.BackContent = string.Format(devicesConnected, connectedCount);
                    tileData.WideBackContent = string.Format(devicesConnected, connectedCount);
                    break;
            }


            tileData.SmallBackgroundImage = new Uri("/Images/Tiles/Accessories2_icon_159.png", UriKind.Relative);
            tileData.BackgroundImage = new Uri("/Images/Tiles/Accessories2_icon_336.png", UriKind.Relative);
            tileData.WideBackgroundImage = new Uri("/Images/Tiles/Accessories2_icon_691_336.png", UriKind.Relative);
            return tileData;
        }

        /// <summary>
        /// Stores the connected count, as a string, in the background task's settings container;
        /// any exception is swallowed so tile building still goes on.
        /// </summary>
        private void ClearAppTileData(string deviceCount)
        {
            try
            {

                ApplicationDataContainer localSettings = ApplicationData.Current.LocalSettings;
                // Always opens the container, creating it when it is missing.
                ApplicationDataContainer settings = localSettings.CreateContainer(ExtendedDeviceProperties.AppBackgroundTaskSettingsKey, ApplicationDataCreateDisposition.Always);
                // The value is only overwritten when the key already exists; this method never
                // adds it.
                if (settings.Values.ContainsKey(ExtendedDeviceProperties.AppTileDataKey))
                {
                    settings.Values[ExtendedDeviceProperties.AppTileDataKey] = deviceCount;
                }
            }
            catch { }
        }
        /// <summary>
        /// A device tile matches only when its navigation URI string is exactly equal to the device
        /// URI.
        /// </summary>
        public bool TileExistsFor(IDevice device)
        {
            string tileUri = uriHelper.MakeDeviceUri(device).OriginalString;
            return shellTileService.ActiveTileExists(
                st => st.NavigationUri.OriginalString.Equals(tileUri));
        }

        /// <summary>
        /// Matches any tile whose URI contains the main page path, which is looser than the exact
        /// match used in UpdateTileForApp.
        /// </summary>
        public bool TileExistsForApp()
        {
            return shellTileService.ActiveTileExists(
              x => x.NavigationUri.ToString().Contains("/Pages/MainPage.xaml"));
        }

        /// <summary>
        /// The existence check comes first because the shown tile service deletes through First,
        /// which throws when no tile matches.
        /// </summary>
        public void DeleteTileIfExistsFor(IDevice device)
        {
            if (TileExistsFor(device))
            {
                string tileUri = uriHelper.MakeDeviceUri(device).OriginalString;
                shellTileService.DeleteActive(
                    st => st.NavigationUri.OriginalString.Equals(tileUri));
            }
        }

        /// <summary>
        /// A null device skips the registry write, but the app tile is still refreshed.
        /// </summary>
        public void UpdateTileForApp(IDevice device, DeviceList devices, string connectedStatus, string devicesConnected, string tileText)
        {
            if (device != null)
            {
                UpdateRegistryFor(device);
            }

            // Tile data, and so the settings write, is built only when an app tile exists.
            if (TileExistsForApp())
            {
                shellTileService.Update(st => st.NavigationUri.OriginalString.Equals("/Pages/MainPage.xaml"),
                    GetTileDataForTheAppTile(devices, connectedStatus, devicesConnected, tileText));

            }
        }

        /// <summary>
        /// The registry is updated even when the device has no tile; the tile itself is updated
        /// only if it exists.
        /// </summary>
        public void UpdateTileForDevice(IDevice device)
        {
            UpdateRegistryFor(device);

            if (TileExistsFor(device))
            {
                string tileUri = uriHelper.MakeDeviceUri(device).OriginalString;
                shellTileService.Update(st => st.NavigationUri.OriginalString.Equals(tileUri),
                    GetIconicTileDataFor(device));
            }
        }

        /// <summary>
        /// Devices without a Bluetooth capability are treated as connected and not charging. A
        /// device is charging only when its ChargingStatus property equals "1".
        /// </summary>
        private IconicTileData GetIconicTileDataFor(IDevice device)
        {
            bool deviceIsConnected = true;
            bool deviceIsCharging = false;
            GearAccessory gear = new GearAccessory(device);
            if (gear.BluetoothCapability != null)
            {
                deviceIsConnected = (device.Status == AvailabilityStatusType.Connected || device.Status == AvailabilityStatusType.Paired);
                if (gear.BluetoothCapability.Properties.ContainsKey("ChargingStatus"))
                {
                    deviceIsCharging = (gear.BluetoothCapability.Properties["ChargingStatus"] == "1");
                }
            }

            // The battery level appears only when the device is connected and not charging: for
            // example connected, ChargingStatus "0" and BatteryLevel "85" give a count of 85;
            // otherwise the count is 0.
            int tileCount = (deviceIsConnected && !deviceIsCharging) ? GetOnTileCountFor(device) : 0;

            IconicTileData tileData = new IconicTileData();
            tileData.Title = ToTileTextFormat(device.Nickname);
            tileData.Count = tileCount;
            tileData.SmallIconImage = tileIcons.GetSmallIconUri(device, deviceIsConnected, deviceIsCharging);
            tileData.IconImage = tileIcons.GetMediumIconUri(device, deviceIsConnected, deviceIsCharging);
            return tileData;
        }

        /// <summary>
        /// Returns the BatteryLevel of the last capability that has one, or 0 if none does.
        /// </summary>
        private int GetOnTileCountFor(IDevice device)
        {
            int tileCount = 0;
            foreach (ICapability cap in device.Capabilities)
            {
                if (cap.Properties.ContainsKey("BatteryLevel"))
                {
                    try
                    {
                        // A value that cannot be converted is skipped, and the count from any
                        // earlier capability is kept.
                        tileCount = Convert.ToInt32(cap.Properties["BatteryLevel"]);
                    }
                    catch { }
                }
            }
            return tileCount;
        }

        /// <summary>
        /// Only devices with a Bluetooth capability are written. A null or empty nickname is stored
        /// as an empty string.
        /// </summary>
        private void UpdateRegistryFor(IDevice device)
        {
            GearAccessory gear = new GearAccessory(device);
            if (gear.BluetoothCapability != null)
            {
                string macAddres = ToAccessoryRegistryFormat(gear.GetBluetoothAddress());
                registryManager.SetDeviceProperty(macAddres, DevicePropertyType.DEVICE_GUID_KEY.ToString(), device.Guid);
                if (string.IsNullOrEmpty(device.Nickname))
                {
                    registryManager.SetDeviceProperty(macAddres, DevicePropertyType.DEVICE_NICKNAME.ToString(), string.Empty);
                }
                else
                {
                    registryManager.SetDeviceProperty(macAddres, DevicePropertyType.DEVICE_NICKNAME.ToString(), device.Nickname);
                }

                registryManager.SetDeviceProperty(macAddres, DevicePropertyType.DEVICE_TYPE.ToString(), device.Type.ToString());
            }
        }

        /// <summary>
        /// Removes the parentheses from the address, so "(x)" becomes "x".
        /// </summary>
        private string ToAccessoryRegistryFormat(string macAddress)
        {
            return macAddress.Replace("(", String.Empty).Replace(")", String.Empty);
        }

        /// <summary>
        /// Adds the character with code 65279 in front of text that starts with "@"; null and other
        /// text are returned unchanged.
        /// </summary>
        private string ToTileTextFormat(string inTileText)
        {
            string retString = inTileText;
            if (retString != null)
            {
                if (retString.StartsWith("@"))
                {
                    retString = Convert.ToChar(65279) + retString;
                }
            }

            return retString;
        }

    }
}

/*
 * Picks the tile icon image URI for a device in small or medium size. Gear accessories go through
 * a table keyed by the accessory's type string, where each entry gives connected, disconnected and
 * charging images and the device's state selects one; other devices get a path built from their
 * DeviceType name, with a suffix when not connected. Every result is a relative Uri.
 */
using System;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.AccessWrappers;

namespace Nokia.DeviceHub.Utils
{
    public class DeviceTileIcons
    {
        /// <summary>
        /// Gear-specific images live under a root with a leading slash; the generic table entries
        /// and the DeviceType-based templates use the root without one.
        /// </summary>
        private const string GEAR_TILE_ICONS_ROOT = "/Images/Tiles/";
        private const string GENERIC_TILE_ICONS_ROOT = "Assets/Tiles/";

        /// <summary>
        /// Small-size entry point: routes to the gear table or to the DeviceType template depending
        /// on whether the device is a gear accessory.
        /// </summary>
        public Uri GetSmallIconUri(IDevice device, bool isConnected, bool isCharging)
        {
            // The same GearAccessory check decides the route in both overloads that take an
            // IDevice, so a device is classified the same way for small and medium icons.
            var gearAccessory = new GearAccessory(device);
            if (gearAccessory.IsGearAccessory())
            {
                return GetSmallGearIcon(gearAccessory, isConnected, isCharging);
            }
            // Non-gear devices ignore isCharging: their images vary only by connection.
            return GetSmallIconUri(device.Type, isConnected);
        }

        /// <summary>
        /// Medium counterpart of the small-size entry point, with the same routing.
        /// </summary>
        public Uri GetMediumIconUri(IDevice device, bool isConnected, bool isCharging)
        {
            var gearAccessory = new GearAccessory(device);
            if (gearAccessory.IsGearAccessory())
            {
                return GetMediumGearIcon(gearAccessory, isConnected, isCharging);
            }
            return GetMediumIconUri(device.Type, isConnected);
        }    

        /// <summary>
        /// Builds a small tile path from the type name; there is no charging variant on this route.
        /// </summary>
        public Uri GetSmallIconUri(DeviceType type, bool isConnected)
        {
            // An empty suffix selects the connected image; e.g. LaserKeyboard when disconnected
            // resolves to "Assets/Tiles/IconicTileSmall_LightBluetoothKeyboard_not_connect.png".
            string connectionSuffix = isConnected ? string.Empty : "_not_connect";
            return this.GetIconUri("Assets/Tiles/IconicTileSmall_{0}{1}.png", type, connectionSuffix);
        }

        public Uri GetMediumIconUri(DeviceType type, bool isConnected)
        {
            string connectionSuffix = isConnected ? string.Empty : "_not_connect";
            return this.GetIconUri("Assets/Tiles/IconicTileMedium_{0}{1}.png", type, connectionSuffix);
        }
  
        private Uri GetIconUri(string path, DeviceType type, string connectionSuffix)
        {
            // {0} receives the resolved type name and {1} the connection suffix, so each template
            // must contain both placeholders.
            var pathWithDeviceName = string.Format(path, this.ResolveDeviceTileIconName(type), connectionSuffix);

            // UriKind.Relative makes the constructor reject an absolute string, so the templates
            // must remain relative paths.
            return new Uri(pathWithDeviceName, UriKind.Relative);
        }

        private string ResolveDeviceTileIconName(DeviceType type)
        {
            // Several device types share another type's images: both handsfree variants use
            // SpeakerPhone, LaserKeyboard uses LightBluetoothKeyboard, and WH305 uses WH505.
            if (type == DeviceType.CarHandsfree || type == DeviceType.ModemHandfree)
            {
                return DeviceType.SpeakerPhone.ToString();
            }
            else if (type == DeviceType.LaserKeyboard)
            {
                return DeviceType.LightBluetoothKeyboard.ToString();
            }
            else if (type == DeviceType.WH305)
            {
                return DeviceType.WH505.ToString();
            }

            // Any other type uses its own enum member name in the file name, e.g. Speaker when
            // connected gives "Assets/Tiles/IconicTileMedium_Speaker.png".
            return type.ToString();
        }

        private Uri GetUri(string uri)
        {
            // Same relative-Uri rule as GetIconUri, applied to the gear table's ready-made paths.
            return new Uri(uri, UriKind.Relative);
        }

        private Uri GetSmallGearIcon(GearAccessory device, bool isConnected, bool isCharging)
        {
            // The accessory's type string picks the path set; the small variants are passed in
            // connected, disconnected, charging order to match the selector's parameters.
            IDeviceIconPaths paths = GetDeviceIcons(device.GetGearAccessoryType());
            string iconPath = GetOneRelatedToCurrentState(paths.ConnectedSmall, paths.DisconnectedSmall, paths.ChargingSmall, isConnected, isCharging);
            return GetUri(iconPath);
        }

        private Uri GetMediumGearIcon(GearAccessory device, bool isConnected, bool isCharging)
        {
            IDeviceIconPaths paths = GetDeviceIcons(device.GetGearAccessoryType());
            // Same as the small version but with the medium paths.
            string iconPath = GetOneRelatedToCurrentState(paths.Connected, paths.Disconnected, paths.Charging, isConnected, isCharging);
            return GetUri(iconPath);
        }

        /// <summary>
        /// Connection is checked first, so a disconnected device shows its disconnected image even
        /// when isCharging is true, and charging applies only to connected devices; e.g.
        /// isConnected=true, isCharging=true returns charging, while isConnected=false,
        /// isCharging=true returns disconnected.
        /// </summary>
        private string GetOneRelatedToCurrentState(string connected, string disconnected, string charging, bool isConnected, bool isCharging)
        {
            // The empty initial value is always overwritten by one of the three branches.
            string result = string.Empty;
            if (!isConnected)
            {
                result = disconnected;
            }
            else if(isCharging)
            { 
                result = charging;
            }
            else
            { 
                result = connected;
            }
            return result;
        }

        private IDeviceIconPaths GetDeviceIcons(string deviceType)
        {
            // Unrecognised type strings, null included, reach the default generic icons.
            switch (deviceType)
            {
                case "Kuikka":
                    // Full entries like this one give each of the three states its own image in
                    // both sizes.
                    return new DeviceIconPaths()
                    {
                        Connected = GEAR_TILE_ICONS_ROOT + "reaction_medium_low_hd.png",
                        Disconnected = GEAR_TILE_ICONS_ROOT + "reaction_not_connect_medium_hd.png",
                        Charging = GEAR_TILE_ICONS_ROOT + "reaction_charging_medium_hd.png",
                        ConnectedSmall = GEAR_TILE_ICONS_ROOT + "reaction_small_low_hd.png",
                        DisconnectedSmall = GEAR_TILE_ICONS_ROOT + "reaction_not_connect_small_hd.png",
                        ChargingSmall = GEAR_TILE_ICONS_ROOT + "reaction_charging_small_hd.png"
                    };
                case "Peltori":
                    return new DeviceIconPaths()
                    {
                        Connected = GEAR_TILE_ICONS_ROOT + "puritypro_medium_low_hd.png",
                        Disconnected = GEAR_TILE_ICONS_ROOT + "puritypro_not_connect_medium_hd.png",
                        Charging = GEAR_TILE_ICONS_ROOT + "puritypro_charging_medium_hd.png",
                        ConnectedSmall = GEAR_TILE_ICONS_ROOT + "puritypro_small_low_hd.png",
                        DisconnectedSmall = GEAR_TILE_ICONS_ROOT + "puritypro_not_connect_small_hd.png",
                        ChargingSmall = GEAR_TILE_ICONS_ROOT + "puritypro_charging_small_hd.png"
                    };
                // This entry has no charging images, so its charging state reuses the connected
                // ones.
                case "Marley":
                    return new NonChargeableDeviceIconPaths()
                    {
                        Connected = GEAR_TILE_ICONS_ROOT + "jbl_powerup_medium_hd.png",
                        Disconnected = GEAR_TILE_ICONS_ROOT + "jbl_powerup_not_connect_medium_hd.png",
                        ConnectedSmall = GEAR_TILE_ICONS_ROOT + "jbl_powerup_small_hd.png",
                        DisconnectedSmall = GEAR_TILE_ICONS_ROOT + "jbl_powerup_not_connect_small_hd.png"
                    };
                case "Hendrix":
                    return new DeviceIconPaths()
                    {
                        Connected = GEAR_TILE_ICONS_ROOT + "jbl_playup_medium_low_hd.png",
                        Disconnected = GEAR_TILE_ICONS_ROOT + "jbl_playup_not_connect_medium_hd.png",
                        Charging = GEAR_TILE_ICONS_ROOT + "jbl_playup_charging_medium_hd.png",

                        ConnectedSmall = GEAR_TILE_ICONS_ROOT + "jbl_playup_small_low_hd.png",
                        DisconnectedSmall = GEAR_TILE_ICONS_ROOT + "jbl_playup_not_connect_small_hd.png",
                        ChargingSmall = GEAR_TILE_ICONS_ROOT + "jbl_playup_charging_small_hd.png"
                    };
                case "Guru":
                    return new DeviceIconPaths()
                    {
                        Connected = GEAR_TILE_ICONS_ROOT + "guru_medium_low_hd.png",
                        Disconnected = GEAR_TILE_ICONS_ROOT + "guru_not_connect_medium_hd.png",
                        Charging = GEAR_TILE_ICONS_ROOT + "guru_charging_medium_hd.png",
                        ConnectedSmall = GEAR_TILE_ICONS_ROOT + "guru_small_low_hd.png",
                        DisconnectedSmall = GEAR_TILE_ICONS_ROOT + "guru_not_connect_small_hd.png",
                        ChargingSmall = GEAR_TILE_ICONS_ROOT + "guru_charging_small_hd.png"
                    };
                case "Amanda":
                    return new DeviceIconPaths()
                    {
                        Connected = GEAR_TILE_ICONS_ROOT + "amanda_medium_low_hd.png",
                        Disconnected = GEAR_TILE_ICONS_ROOT + "amanda_not_connect_medium_hd.png",
                        Charging = GEAR_TILE_ICONS_ROOT + "amanda_charging_medium_hd.png",
                        ConnectedSmall = GEAR_TILE_ICONS_ROOT + "amanda_small_low_hd.png",
                        DisconnectedSmall = GEAR_TILE_ICONS_ROOT + "amanda_not_connect_small_hd.png",
                        ChargingSmall = GEAR_TILE_ICONS_ROOT + "amanda_charging_small_hd.png"
                    };
                case "Angel":
                    return new DeviceIconPaths()
                    {
                        Connected = GEAR_TILE_ICONS_ROOT + "angel_medium_low_hd.png",
                        Disconnected = GEAR_TILE_ICONS_ROOT + "angel_not_connect_medium_hd.png",
                        Charging = GEAR_TILE_ICONS_ROOT + "angel_charging_medium_hd.png",
                        ConnectedSmall = GEAR_TILE_ICONS_ROOT + "angel_small_low_hd.png",
                        DisconnectedSmall = GEAR_TILE_ICONS_ROOT + "angel_not_connect_small_hd.png",
                        ChargingSmall = GEAR_TILE_ICONS_ROOT + "angel_charging_small_hd.png"
                    };
                case "Lulu":
                    // Static entries supply one image per size; the disconnected and charging
                    // states show that same image.
                    return new StaticDeviceIconPath()
                    {
                        ConnectedSmall = GEAR_TILE_ICONS_ROOT + "lulu_small_hd.png",
                        Connected = GEAR_TILE_ICONS_ROOT + "lulu_medium_hd.png"
                    };
                case "Pisa":
                    return new StaticDeviceIconPath()
                    {
                        ConnectedSmall = GEAR_TILE_ICONS_ROOT + "charging_stand_small_hd.png",
                        Connected = GEAR_TILE_ICONS_ROOT + "charging_stand_medium_hd.png"
                    };
                // This static entry takes its images from the generic root rather than the gear
                // root.
                case "Murano":
                    return new StaticDeviceIconPath()
                    {
                        ConnectedSmall = GENERIC_TILE_ICONS_ROOT + "IconicTileSmall_Murano.png",
                        Connected = GENERIC_TILE_ICONS_ROOT + "IconicTileMedium_Murano.png"
                    };
                case "Myrsky":
                    return new NonChargeableDeviceIconPaths()
                    {
                        Connected = GENERIC_TILE_ICONS_ROOT + @"IconicTileMedium_Myrsky.png",
                        Disconnected = GENERIC_TILE_ICONS_ROOT + @"IconicTileMedium_Myrsky_not_connect.png",
                        ConnectedSmall = GENERIC_TILE_ICONS_ROOT + @"IconicTileSmall_Myrsky.png",
                        DisconnectedSmall = GENERIC_TILE_ICONS_ROOT + @"IconicTileSmall_Myrsky_not_connect.png"
                    };
                // Generic icons tell connected from disconnected but show the connected image
                // while charging.
                default:
                    return new NonChargeableDeviceIconPaths()
                    {
                        ConnectedSmall = GENERIC_TILE_ICONS_ROOT + @"IconicTileSmall_Generic.png",
                        Connected = GENERIC_TILE_ICONS_ROOT + @"IconicTileMedium_Generic.png",
                        DisconnectedSmall = GENERIC_TILE_ICONS_ROOT + @"IconicTileSmall_Generic_not_connect.png",
                        Disconnected = GENERIC_TILE_ICONS_ROOT + @"IconicTileMedium_Generic_not_connect.png"                        
                    };               
            }
        }

        /// <summary>
        /// Six paths, one per state and size; the three implementing classes differ only in which
        /// states get an image of their own.
        /// </summary>
        private interface IDeviceIconPaths
        {
            string Charging { get; }
            string ChargingSmall { get; }
            string Connected { get; }
            string ConnectedSmall { get; }
            string Disconnected { get; }
            string DisconnectedSmall { get; }
        }

        /// <summary>
        /// Only the connected paths are settable; the other four getters return them, so the tile
        /// never changes with state.
        /// </summary>
        private class StaticDeviceIconPath : IDeviceIconPaths
        {
            public string Connected { get; set; }

            public string ConnectedSmall { get; set; }


            public string Charging
            {
                get { return this.Connected; }
            }

            public string ChargingSmall
            {
                get { return this.ConnectedSmall; }
            }
            
            public string Disconnected
            {
                get { return this.Connected; }
            }
            
            public string DisconnectedSmall
            {
                get { return this.ConnectedSmall; }
            }
        }

        /// <summary>
        /// Connected and disconnected paths are settable; charging falls back to the connected
        /// images.
        /// </summary>
        private class NonChargeableDeviceIconPaths : IDeviceIconPaths
        {
            public string Connected { get; set; }
            public string ConnectedSmall { get; set; }
            public string Disconnected { get; set; }
            public string DisconnectedSmall { get; set; }


            public string Charging
            {
                get { return this.Connected; }
            }

            public string ChargingSmall
            {
                get { return this.ConnectedSmall; }
            }
        }

        /// <summary>
        /// Every state and size has its own settable path; any left unset stays null.
        /// </summary>
        private class DeviceIconPaths : IDeviceIconPaths
        {
            public string Charging { get; set; }
            public string ChargingSmall { get; set; }
            public string Connected { get; set; }
            public string ConnectedSmall { get; set; }
            public string Disconnected { get; set; }
            public string DisconnectedSmall { get; set; }
        }
    }
}

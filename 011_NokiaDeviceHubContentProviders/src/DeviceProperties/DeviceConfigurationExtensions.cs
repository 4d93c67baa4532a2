/*
 * Extension methods that answer questions about a DeviceConfiguration tree: which external item or
 * action it holds, whether playback or talk time applies to a given capability, whether the
 * overview, app and settings pivots are needed, and which care link to use. Each one walks
 * Capabilities.Config or Info and falls back to a default when a link in the chain is null. The
 * talk and playback checks combine the overview flags in Config with the keys of the capability's
 * Properties. They also swallow every exception and answer false.
 */
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.ContentProviders.DeviceProperties
{
    public static class DeviceConfigurationExtensions
    {
        public static Item GetExternalItem(this DeviceConfiguration devConfig)
        {
            // This stays null when any link from devConfig down to External is null.
            Item externItems = null;
            if ((null != devConfig) && (null != devConfig.Capabilities) && (null != devConfig.Capabilities.Config) && (null != devConfig.Capabilities.Config.External))
            {
                externItems = devConfig.Capabilities.Config.External.Item;
            }

            return externItems;
        }

        public static ExternAction GetExternAction(this DeviceConfiguration devConfig)
        {
            ExternAction externAction = null;
            // This also requires Item, so an External with no Item returns null instead of
            // throwing.
            if ((null != devConfig) && (null != devConfig.Capabilities) && (null != devConfig.Capabilities.Config) && (null != devConfig.Capabilities.Config.External) && (null != devConfig.Capabilities.Config.External.Item))
            {
                externAction = devConfig.Capabilities.Config.External.Item.ExternAction;                
            }

            return externAction;
        }

        /// <summary>
        /// Returns true only when overview properties are not turned off, PlayBackTime is flagged
        /// or the device decides, and the capability lists a PlayBackTime key. For example,
        /// DeviceOverviewProperties = PlayBackTime | TalkTime (3) passes the flag test.
        /// </summary>
        public static bool HasPlaybackTime(this DeviceConfiguration deviceConfig, ICapability gearCapa)
        {
            bool hasPlaybackTime = false;

            try
            {
                // The NoOverviewProperties test must come first, because that value has every low
                // bit set and HasFlag(PlayBackTime) would be true for it. Config is not
                // null-checked, so a null Config, gearCapa or Properties throws here, and the
                // empty catch turns that into false.
                if ((null != deviceConfig.Capabilities) && (deviceConfig.Capabilities.Config.DeviceOverviewProperties != Config.DeviceOverViewPropertyType.NoOverviewProperties))
                {
                    // DeviceDecides is 0. HasFlag(PlayBackTime) is false for 0, so that case needs
                    // its own equality test.
                    if (deviceConfig.Capabilities.Config.DeviceOverviewProperties.HasFlag(Config.DeviceOverViewPropertyType.PlayBackTime) || deviceConfig.Capabilities.Config.DeviceOverviewProperties == Config.DeviceOverViewPropertyType.DeviceDecides)
                    {
                        if (gearCapa.Properties.ContainsKey("PlayBackTime"))
                        {                            
                                hasPlaybackTime = true;
                               
                        }
                    }
                }
            }
            catch
            {
            }

            return hasPlaybackTime;
        }

        /// <summary>
        /// Follows the same rules as HasPlaybackTime, using the TalkTime flag and the TalkTime
        /// property key.
        /// </summary>
        public static bool HasTalkTime(this DeviceConfiguration deviceConfig, ICapability gearCapa)
        {
            bool hasTalkTime = false;

            try
            {
                if ((null != deviceConfig.Capabilities) && (deviceConfig.Capabilities.Config.DeviceOverviewProperties != Config.DeviceOverViewPropertyType.NoOverviewProperties))
                {
                    if (deviceConfig.Capabilities.Config.DeviceOverviewProperties.HasFlag(Config.DeviceOverViewPropertyType.TalkTime) || deviceConfig.Capabilities.Config.DeviceOverviewProperties == Config.DeviceOverViewPropertyType.DeviceDecides)
                    {
                        if (gearCapa.Properties.ContainsKey("TalkTime"))
                        {
                            hasTalkTime = true;                            
                        }
                    }
                }
            }
            catch
            {
            }

            return hasTalkTime;
        }

        /// <summary>
        /// Defaults to true. Only a non-null Icons list with no icon whose Usage is exactly
        /// "DETAIL" turns it off, so an empty Icons list gives false while a missing Info gives
        /// true.
        /// </summary>
        public static bool IsOverviewPivotNeeded(this DeviceConfiguration deviceConfig)
        {
            bool status = true;

            if ((null != deviceConfig) && (null != deviceConfig.Info) && (null != deviceConfig.Info.Icons))
            {
                if (false == deviceConfig.Info.Icons.Exists(i => (i.Usage == "DETAIL")))
                {
                    status = false;
                }
            }
            
            return status;
        }

        /// <summary>
        /// Only null versus non-null matters: any NoAppPivot value hides the app pivot, and its
        /// content is never read.
        /// </summary>
        public static bool IsAppPivotNeeded(this DeviceConfiguration deviceConfig)
        {
            bool status = true;

            if ((null != deviceConfig) && (null != deviceConfig.Info) && (null != deviceConfig.Info.NoAppPivot))
            {
                status = false;                
            }

            return status;
        }

        /// <summary>
        /// Defaults to false. It becomes true when Config has a Groups list or an AppPicker, even
        /// if that list holds no groups.
        /// </summary>
        public static bool IsSettingsPivotNeeded(this DeviceConfiguration deviceConfig)
        {
            bool status = false;

            if ((null != deviceConfig) && (null != deviceConfig.Capabilities) && (null != deviceConfig.Capabilities.Config))
            {
                if ((null != deviceConfig.Capabilities.Config.Groups) || (null != deviceConfig.Capabilities.Config.AppPicker))
                {
                    status = true;
                }
            }

            return status;
        }

        /// <summary>Gets care link information. </summary>
        /// <param name="deviceConfig">The device configuration. </param>
        /// <returns> The care link information. </returns>
        public static string GetCareLinkInfo(this DeviceConfiguration deviceConfig)  
        {
            // Falls back to the accessory help link when the configuration, Info or CareLink is
            // null. A non-null CareLink is returned unchanged.
            string status;

            if ((null != deviceConfig) && (null != deviceConfig.Info) && (null != deviceConfig.Info.CareLink))
            {
                status = deviceConfig.Info.CareLink;
            }
            else
            {
                status = HyperlinkTargets.AccessoryHelpHyperlink;
            }

            return status;
        }
    }
}

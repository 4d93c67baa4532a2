// Generated part of the string table L10n/ObaResx/AppResources.resx (what the resource build step writes): the
// texts of the app's Start tile.
namespace Nokia.DeviceHub.L10n.ObaResx {
    using System;

    public class AppResources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal AppResources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Nokia.DeviceHub.L10n.ObaResx.AppResources", typeof(AppResources).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>"{0} connected": the tile text naming the accessory connected last.</summary>
        public static string NLNokiaDeviceHubConnectedStatusTileText {
            get { return ResourceManager.GetString("NLNokiaDeviceHubConnectedStatusTileText", resourceCulture); }
        }

        /// <summary>"{0} accessories connected": the tile text counting the connected accessories.</summary>
        public static string NLNokiaDeviceHubDevicesConnectedTileText {
            get { return ResourceManager.GetString("NLNokiaDeviceHubDevicesConnectedTileText", resourceCulture); }
        }

        /// <summary>The tile's title.</summary>
        public static string NLNokiaDeviceHubTileText {
            get { return ResourceManager.GetString("NLNokiaDeviceHubTileText", resourceCulture); }
        }
    }
}

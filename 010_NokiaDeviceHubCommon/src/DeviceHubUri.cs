/*
 * Holds the app's navigation targets as string constants: page paths under two roots, query
 * parameter names, and composite format templates. Callers fill the {0} and {1} slots of the
 * templates with string.Format before navigating. The composite constants are concatenated at
 * compile time and inlined into any code that uses them, so changing one requires rebuilding its
 * users.
 */
namespace Nokia.DeviceHub.Common
{
    /// <summary>
    /// provides all supported pages Uri's that can be used to navigate
    /// the DeviceHub application
    /// </summary>
    public class DeviceHubUri
    {
        public const string PARAM_TRUE = "true";                                     // common param
        public const string TILE_LAUNCH = "tileLaunch";                              // create tile launching param name
        /// <summary>
        /// Used with TOAST_LAUNCH_TYPE as the two query names in the toast launch templates.
        /// </summary>
        public const string TOAST_LAUNCH_MAC = "toastLaunchMac";                     // toast param name for MAC of device that requests the app
        public const string TOAST_LAUNCH_TYPE = "toastLaunchType";                   // toast parma name for ac requesting device type like Bt speaker, Murano or Rosebud
        public const string PROTOCOL_LAUNCH = "protocolAppLaunch";                   // special protocol launch parameter

        /// <summary>
        /// Hub pages live under /Views/; the accessory constants further down use /Pages/.
        /// </summary>
        public const string DEVICE_HUB_NAVIGATION = "/Views/";
        public const string ACCESSORIES_NAVIGATION = "/Pages/";

        public const string MAIN_PAGE_NAME = "MainPage.xaml";
        public const string DEVICE_DETAILS_PAGE = "DeviceDetailsPage.xaml";

        public const string ABOUT_PAGE_URI = DeviceHubUri.DEVICE_HUB_NAVIGATION + "AboutPage.xaml";
        /// <summary>
        /// Repeats the literal page name instead of using MAIN_PAGE_NAME, which only the accessory
        /// tile URI uses.
        /// </summary>
        public const string MAIN_PAGE_URI = DeviceHubUri.DEVICE_HUB_NAVIGATION + "MainPage.xaml";
        public const string RENAME_DEVICE_PAGE_URI = DeviceHubUri.DEVICE_HUB_NAVIGATION + "RenameDevicePage.xaml";
        public const string DEVICE_DETAILS_PAGE_URI = DeviceHubUri.DEVICE_HUB_NAVIGATION + DeviceHubUri.DEVICE_DETAILS_PAGE;
        /// <summary>
        /// Resolves to "/Views/DeviceDetailsPage.xaml?tileLaunch=true".
        /// </summary>
        public const string DEVICE_DETAILS_PAGE_TILE_LAUNCH_URI = DeviceHubUri.DEVICE_HUB_NAVIGATION + DeviceHubUri.DEVICE_DETAILS_PAGE + "?" + DeviceHubUri.TILE_LAUNCH + "=" + DeviceHubUri.PARAM_TRUE;
        /// <summary>
        /// Fill the MAC first, then the type: X and Y give
        /// "/Views/DeviceDetailsPage.xaml?toastLaunchMac=X&amp;toastLaunchType=Y".
        /// </summary>
        public const string DEVICE_DETAILS_PAGE_TOAST_LAUNCH_URI = DeviceHubUri.DEVICE_HUB_NAVIGATION + DeviceHubUri.DEVICE_DETAILS_PAGE + "?" + DeviceHubUri.TOAST_LAUNCH_MAC + "={0}&" + DeviceHubUri.TOAST_LAUNCH_TYPE + "={1}";
        public const string CANT_FIND_PAGE_URI = DeviceHubUri.DEVICE_HUB_NAVIGATION + "CantFindPage.xaml";
        public const string SETTINGS_PAGE_URI = DeviceHubUri.DEVICE_HUB_NAVIGATION + "SettingsPage.xaml";
        public const string FUE_WELCOME_PAGE_URI = DeviceHubUri.DEVICE_HUB_NAVIGATION + "FTUPage.xaml";
        public const string FUE_LOCATION_PAGE_URI = DeviceHubUri.DEVICE_HUB_NAVIGATION + "FueLocationPage.xaml";
        public const string FUE_EXIT_PAGE_URI = DeviceHubUri.DEVICE_HUB_NAVIGATION + "FueExitPage.xaml";
        /// <summary>
        /// Has the same query shape as the toast template above, aimed at GetAppPage.
        /// </summary>
        public const string GET_APP_PAGE_URI_TOAST_LAUNCH_URI = DeviceHubUri.DEVICE_HUB_NAVIGATION + "GetAppPage.xaml" + "?" + DeviceHubUri.TOAST_LAUNCH_MAC + "={0}&" + DeviceHubUri.TOAST_LAUNCH_TYPE + "={1}";

        public const string WIRELESS_CHARGING_PAGE = "WirelessChargingPlatePage.xaml";
        /// <summary>
        /// Written out in full rather than built from DEVICE_HUB_NAVIGATION and
        /// WIRELESS_CHARGING_PAGE, so a change to either does not carry over.
        /// </summary>
        public const string WIRELESS_CHARGING_PLATE_PAGE_URI = "/Views/WirelessChargingPlatePage.xaml";

        public const string NOKIA_ACCESSORIES_TILE_LAUNCH_URI = DeviceHubUri.ACCESSORIES_NAVIGATION + DeviceHubUri.MAIN_PAGE_NAME;
        public const string NOKIA_ACCESSORIES = "/Protocol?encodedLaunchUri=nokia-accessories";
        /// <summary>
        /// Launch URIs travel percent-encoded in the encodedLaunchUri parameter; here %3A%2F%2F
        /// stands for "://".
        /// </summary>
        public const string NOKIA_ACCESSORIES_FIRST_CONNECT = "/Protocol?encodedLaunchUri=nokia-accessories-first-connect%3A%2F%2F";
        public const string NOKIA_ACCESSORIES_NFC_BTLE_PAIRING = "/Protocol?encodedLaunchUri=nokia-accessories-nfc-btle-pairing";
        /// <summary>
        /// Not encoded, unlike the entries around it. {0} follows the single slash, and {1} sits
        /// between the two question marks, before the fixed remove-landing-page flag.
        /// </summary>
        public const string NOKIA_ACCESSORIES_LAUNCH_URI_WITH_PARAMS = "nokia-accessories-first-connect:/{0}?{1}?remove-landing-page=true";

        public const string NOKIA_ACCESSORIES_MIRACAST = "/Protocol?encodedLaunchUri=devicehub-mirror%3A";
        /// <summary>
        /// Uses the same encoded scheme as the line above, with a fixed suffix after %3A, which
        /// stands for a colon.
        /// </summary>
        public const string NOKIA_ACCESSORIES_MURANO = "/Protocol?encodedLaunchUri=devicehub-mirror%3Amurano";

        /// <summary>
        /// {0} is a page-name prefix: "Foo" with address X gives
        /// "/Pages/FooSettingsView.xaml?address=X".
        /// </summary>
        public const string DEVICE_PAGE_GEAR_WITH_PARAMS = DeviceHubUri.ACCESSORIES_NAVIGATION + "{0}SettingsView.xaml?address={1}";
        public const string DEVICE_PAGE_GENERIC_WITH_PARAMS = DeviceHubUri.DEVICE_HUB_NAVIGATION + DeviceHubUri.DEVICE_DETAILS_PAGE + "?guid={0}";

        public const string MICROSOFT_SETTINGS_URI = "ms-settings-wifi:";
        public const string MICROSOFT_SETTINGS_URI_PMS = "app://96CFA04C-1675-4395-9708-0AC4A559BF90/_default";

        // call to EnableExitConfirmation(url) will allow app to exit
        // otherwise sender would get a confirmation dialog box
        public const string EXIT_NAVIGATION_URI = "app://external/";

        /// <summary>
        /// These separators are private, so no outside code can use them; the public templates
        /// above spell ?, = and &amp; inline.
        /// </summary>
        private const string PARAM_MARKER = "?";
        private const string PARAM_ASSIGN = "=";
        private const string PARAM_AND = "&";
    }
}

namespace Nokia.DeviceHub.Common.Analytics
{
    /// <summary>
    /// implements NAC required constants
    /// </summary>
    public class Keywords
    {
        /// <summary>
        /// "DeviceHubAnalytics" is the name used to identify analytics in the
        /// NAC cloud reporting.
        /// </summary>
        public const string AppAnalyticsName = "DeviceHubAnalytics";

        //// name of custom parameters
        public const string PeakMemory = "PeakMemory";
        /// <summary>
        /// Property names passed to DeviceExtendedProperties.GetValue. PeakMemory and CurrentMemory
        /// are the names they are reported under.
        /// </summary>
        public const string ApplicationPeakMemoryUsage = "ApplicationPeakMemoryUsage";
        public const string CurrentMemory = "CurrentMemory";
        public const string ApplicationCurrentMemoryUsage = "ApplicationCurrentMemoryUsage";

        // NAC event names
        public const string Exit = "Exit";              //// name of the event when logging the close event
        /// <summary>
        /// The constant is called EnterScreen but the logged value is EnterPage. Changing the value
        /// renames the event in reports.
        /// </summary>
        public const string EnterScreen = "EnterPage";  //// name of the event used when logging backwards navigation
        /// <summary>
        /// Must match the default screen used in DeviceHubAnalyticsDemo.
        /// </summary>
        public const string InitScreenName = "Init";    //// name of the screen before initialized in NAC

        public const string MarketplaceApplicationLaunched = "MarketplaceApplicationLaunched";
        /// <summary>
        /// The constant name is misspelled but its value is not. Reports use the value.
        /// </summary>
        public const string MarkeplaceApplicationId = "MarketplaceApplicationId";

        public const string InstalledApplicationLaunched = "InstalledApplicationLaunched";

        public const string GearAccessoryPageLaunched = "GearAccessoryPageLaunched";
        public const string GearAccessoryType = "GearAccessoryType";

        public const string DeviceDetailsPageOpenedEvent = "DeviceDetailsPageOpened";
        public const string DeviceType = "DeviceType";

        public const string GearDeviceSettingsChangedEvent = "GearDeviceSettingsChanged";
        public const string GearDeviceSettingsChangedName = "GearDeviceSettingsChangedName";

        public const string ChargerAppChangedEvent = "ChargerAppChanged";
        public const string ChargerAppId = "ChargerAppId";

        public const string LastSeenMapLaunchedEvent = "LastSeenMapLaunched";

        public const string NokiaCareLinkSelectedEvent = "NokiaCareLinkSelected";

        public const string DeviceAddedToMyDevices = "DeviceAddedToMyDevices";
        public const string DeviceAddedGuid = "DeviceAddedGuid";
        public const string RootDevice = "DeviceHubRootDevice";
        /// <summary>
        /// Custom parameter values are strings, so flags are sent as text.
        /// </summary>
        public const string RootDeviceTrue = "true";

        public const string DeviceRenamedEvent = "DeviceRenamed";
        public const string NameChanged = "NameChanged";
        /// <summary>
        /// Both yes and no are sent as values of NameChanged.
        /// </summary>
        public const string DeviceRenamedYes = "yes";
        public const string DeviceRenamedNo = "no";
    }
}

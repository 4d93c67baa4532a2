namespace Nokia.DeviceHub
{
    using Nokia.DeviceHub.L10n.ObaResx;
    using Nokia.DeviceHub.Models;

    /// <summary>
    /// Creates Localized Strings for UpdateTileHelper
    /// </summary>
    public class LocalizationHelperForTileUpdater
    {
        /// <summary>
        /// To set Localized strings in to UpdateTileHelper
        /// </summary>
        /// <param name="updateTileHelper">Instance of UpdateTileHelper</param>
        public static void SetLocalizedString(IUpdateTileHelper updateTileHelper)
        {
            updateTileHelper.ConnectedStatusTileText = AppResources.NLNokiaDeviceHubConnectedStatusTileText;
            updateTileHelper.ConnectedTileText = AppResources.NLNokiaDeviceHubDevicesConnectedTileText;
            updateTileHelper.DeviceHubTileText = AppResources.NLNokiaDeviceHubTileText;
        }
    }
}

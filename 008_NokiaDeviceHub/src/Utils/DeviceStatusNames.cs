using System.Collections.Generic;
using Nokia.DeviceHub.L10n.Resx;
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Utils
{
    /// <summary>
    /// Localized names of the devices' availability states.
    /// </summary>
    public static class DeviceStatusNames
    {
        private static readonly Dictionary<AvailabilityStatusType, string> names = new Dictionary<AvailabilityStatusType, string>();

        public static void LoadStatusNames()
        {
            names[AvailabilityStatusType.Connected] = AppResources.NLNokiaDeviceHubConnectedStatusText;
            names[AvailabilityStatusType.Connecting] = AppResources.NLNokiaDeviceHubConnectingStatusText;
            names[AvailabilityStatusType.Available] = AppResources.NLNokiaDeviceHubNotConnectedStatusText;
            names[AvailabilityStatusType.CouldNotConnect] = AppResources.NLNokiaDeviceHubNotConnectedStatusText;
            names[AvailabilityStatusType.NotAvailable] = AppResources.NLNokiaDeviceHubNotAvailableStatusText;
            names[AvailabilityStatusType.None] = string.Empty;
            foreach (var connected in new[] { AvailabilityStatusType.D2DAttending, AvailabilityStatusType.Online, AvailabilityStatusType.InUse })
            {
                names[connected] = AppResources.NLNokiaDeviceHubConnectedStatusText;
            }
            foreach (var notConnected in new[] { AvailabilityStatusType.AVAILABLE_PAIRED, AvailabilityStatusType.Disconnected, AvailabilityStatusType.Present })
            {
                names[notConnected] = AppResources.NLNokiaDeviceHubNotConnectedStatusText;
            }
            foreach (var absent in new[] { AvailabilityStatusType.Unavailable, AvailabilityStatusType.NOT_AVAILABLE, AvailabilityStatusType.PairedNotAvailable, AvailabilityStatusType.NotPresent })
            {
                names[absent] = AppResources.NLNokiaDeviceHubNotAvailableStatusText;
            }
            // A paired accessory that is here and connected (as BluetoothBackingObject and the details page take it).
            names[AvailabilityStatusType.Paired] = AppResources.NLNokiaDeviceHubConnectedStatusText;
            names[AvailabilityStatusType.Charging] = AppResources.NLNokiaDeviceHubChargingStatusText;
        }

        public static string Get(AvailabilityStatusType status)
        {
            string name;
            return names.TryGetValue(status, out name) ? name : string.Empty;
        }
    }
}

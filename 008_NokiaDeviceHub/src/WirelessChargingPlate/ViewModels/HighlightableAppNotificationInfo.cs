/*
 * Adds an IsHighlighted flag to the app id and name so a picker list can mark one entry.
 */
using Microsoft.Phone.AccessoryManager.AbstractionLayer;

namespace Nokia.DeviceHub.WirelessChargingPlate.ViewModels
{
    public class HighlightableAppNotificationInfo : IAppNotificationInfo
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool IsHighlighted { get; set; }
    }
}

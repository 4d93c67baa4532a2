/*
 * Reasons for a device update; Device stores one in UpdateType.
 */
namespace Nokia.DeviceHub.Models
{
    public enum DeviceUpdateType
    {
        Discovery,
        AvailabilityOfExisting,
        NameChange,
        BLEDataChange
    }
}

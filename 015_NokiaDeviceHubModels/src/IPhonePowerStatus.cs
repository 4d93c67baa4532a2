/*
 * Read-only view of phone battery level, external power and battery saver state.
 */
namespace Nokia.DeviceHub.Models
{
    public interface IPhonePowerStatus
    {
        int BatteryLevel { get; }
        bool IsOnExternalPower { get; }
        bool IsBatterySaverActive { get; }
    }
}

/*
 * Declares read-only device identity: id, IMEI, manufacturer, model and friendly name.
 */
namespace Nokia.Music.Features.Platform
{
    public interface IDevice
    {
        string DeviceId { get; }
        bool IsNokiaDevice { get; }
        string Imei { get; }
        string Manufacturer { get; }
        string Model { get; }
        string FriendlyDeviceName { get; }
    }
}

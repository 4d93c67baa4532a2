/*
 * Contract for showing a map place from a coordinate and a title.
 */
using System.Device.Location;

namespace Nokia.DeviceHub.Wrappers
{
    public interface IExploremapsShowPlaceTask
    {
        GeoCoordinate Location { get; set; }

        string Title { get; set; }

        void Show();
    }
}

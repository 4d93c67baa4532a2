using System;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Settings;
using Nokia.Music.Features.Platform;
using Nokia.Music.Types;
using Windows.Devices.Geolocation;

namespace Nokia.Entertainment.Music.Client.Models.GeoLocation
{
    public interface ILocationProvider
    {
        Task<Location> GetGeopositionAsync();
    }
}

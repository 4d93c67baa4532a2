/*
 * Contract that starts a station from tile arguments and reports success.
 */
using System.Threading.Tasks;

namespace Nokia.Entertainment.Music.Client.Models.Tiles
{
    internal interface IStationTilePlayer
    {
        Task<bool> PlayStation(StationTileArguments stationArguments);
    }
}

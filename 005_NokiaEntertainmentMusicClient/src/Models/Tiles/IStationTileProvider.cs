using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.ViewModels.Radio;
using Nokia.Music.Features.Utilities;

namespace Nokia.Entertainment.Music.Client.Models.Tiles
{
    /// <summary>
    /// Pins, unpins and plays radio stations through start-screen tiles; being initialisable, it is
    /// set up before use.
    /// </summary>
    internal interface IStationTileProvider : IInitialisable
    {
        /// <summary>
        /// Pins the station as a tile.
        /// </summary>
        /// <param name="station">The station to pin.</param>
        /// <returns>If the station was pinned.</returns>
        Task<bool> PinStationAsync(ObservableRadioStation station);

        /// <summary>
        /// Unpins the station's tile.
        /// </summary>
        /// <param name="station">The station to unpin.</param>
        /// <returns>If the station was unpinned.</returns>
        Task<bool> UnpinStationAsync(ObservableRadioStation station);

        /// <summary>
        /// Unpins the station's tile.
        /// </summary>
        /// <param name="tileArguments">The station tile arguments.</param>
        /// <returns>If the station was unpinned.</returns>
        Task<bool> UnpinStationAsync(StationTileArguments tileArguments);

        /// <summary>
        /// Determines whether the station is pinned on start screen.
        /// </summary>
        /// <param name="station">the station.</param>
        /// <returns>If the station is pinned.</returns>
        bool IsStationPinned(ObservableRadioStation station);

        /// <summary>
        /// Determines whether the parameter is for a station tile with a livetile argument.
        /// </summary>
        /// <param name="parameter">the parameter.</param>
        /// <returns>If the parameter is a station argument.</returns>
        bool IsStationTileParameter(string parameter);

        /// <summary>
        /// Plays the station.
        /// </summary>
        /// <param name="parameter">the station tile args.</param>
        /// <returns>If the station was played.</returns>
        Task<bool> PlayStationFromTileParameter(string parameter);
    }
}

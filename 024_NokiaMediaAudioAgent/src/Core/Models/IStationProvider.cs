namespace Nokia.Media.AudioAgent.Core.Models
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Nokia.Media.AudioAgent.Core.Data.Types;

    /// <summary>
    /// Supplies a station's tracks from storage or the service.
    /// </summary>
    public interface IStationProvider
    {
        /// <summary>
        /// True when tracks must come from the service rather than local storage.
        /// </summary>
        bool RequiresNetworkConnection { get; }

        /// <summary>
        /// Prefetch a subset of tracks for the specified station and current track.
        /// </summary>
        /// <param name="stationId">The id of the station to use for prefetching</param>
        /// <param name="currentTrackIndex">The current playback location within the station, previous tracks will be removed.</param>
        /// <param name="prefetchArtwork">Whether to fetch albumart for the tracks.</param>
        Task PrefetchTracks(string stationId, int currentTrackIndex, bool prefetchArtwork);
        
        /// <summary>
        /// Queries the store for tracks for the specified station.
        /// </summary>
        /// <param name="stationId">The id of the station.</param>
        /// <param name="numberToFetch">Number of tracks to fetch.</param>
        /// <param name="requiredTrackIndex">Zero based index of the first track to return.</param>
        /// <returns>What tracks, if any, were found in the database for the station.</returns>
        Task<RadioResult<List<IRadioTrackData>>> RetrieveTracks(string stationId, int numberToFetch, int requiredTrackIndex);
    }
}

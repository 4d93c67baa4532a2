using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core.Data.Types;

namespace Nokia.Media.AudioAgent.Core.Models
{
    /// <summary>
    /// A PlayMe (or artist) radio gets its tracks from its play session, which the PlayMe playlist
    /// adapter runs; there is no station to fetch tracks for, so this provider has none to give.
    /// </summary>
    public partial class PlayMeStationProvider
    {
        public Task PrefetchTracks(string stationId, int currentTrackIndex, bool prefetchArtwork)
        {
            // Nothing to prefetch: the play session supplies the next tracks.
            return Task.FromResult(0);
        }

        public Task<RadioResult<List<IRadioTrackData>>> RetrieveTracks(string stationId, int numberToFetch, int requiredTrackIndex)
        {
            return Task.FromResult(new RadioResult<List<IRadioTrackData>>(new List<IRadioTrackData>(), RadioError.NoTracks));
        }
    }
}

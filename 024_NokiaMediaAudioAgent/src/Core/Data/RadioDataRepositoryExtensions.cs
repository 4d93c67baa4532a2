using Nokia.Media.AudioAgent.Core.Data.Interfaces;
using Nokia.Media.AudioAgent.Core.Data.Types;

namespace Nokia.Media.AudioAgent.Core
{
    /// <summary>
    /// Station checks made over the radio database's own queries.
    /// </summary>
    public static class RadioDataRepositoryExtensions
    {
        /// <summary>
        /// Fetches a station's record and says whether it can be played from the database: RadioStationNotAvailable
        /// when there is no record, NoTracks when the record has no stored tracks, None otherwise.
        /// </summary>
        public static IRadioStationData FetchAndValidateStationData(this IRadioDataRepository repository, string radioInstanceId, out RadioError error)
        {
            var stationData = repository.FetchRadioStation(radioInstanceId);
            if (stationData == null)
            {
                error = RadioError.RadioStationNotAvailable;
            }
            else if (!repository.GetMaxPlayIndex(radioInstanceId).HasValue)
            {
                error = RadioError.NoTracks;
            }
            else
            {
                error = RadioError.None;
            }

            return stationData;
        }
    }
}

namespace Nokia.Media.AudioAgent.Core.Data.Interfaces
{
    using System.Collections.Generic;
    using Nokia.Media.AudioAgent.Core.Data.Types;

    /// <summary>
    /// Specifies a basic radio repository with only read/delete access
    /// </summary>
    /// <remarks>Used by the user history reporter from the background agent where we only have read only access</remarks>
    public interface IRadioDataRepositoryBase
    {
        /// <summary>
        /// Deletes the specified track from storage
        /// </summary>
        /// <param name="entityId">The track entity Id of the track to delete</param>
        /// <param name="radioInstanceId">The live station instance id to remove the track from</param>
        void DeleteTrack(string entityId, string radioInstanceId);

        /// <summary>
        /// Fetches the active radio instanceId from storage
        /// </summary>
        /// <returns>The instanceId if found, null otherwise</returns>
        string FetchActiveRadioInstanceId();

        /// <summary>
        /// Fetches the current HighQualityAudioData item in the data store
        /// </summary>
        IRadioHighQualityAudioData FetchHighQualityAudioData();

        /// <summary>
        /// Fetches the base radio request data of a station instance
        /// </summary>
        /// <returns>Null if no radio request data is found that matches the specified</returns>
        IRadioRequestData FetchRadioRequestData(string radioInstanceId);

        /// <summary>
        /// Fetches the radio skip data in the data store
        /// </summary>
        /// <returns>The <see cref="IRadioSkipData"/> data of the radio instance</returns>
        IRadioSkipData FetchRadioSkipData(string territory);

        /// <summary>
        /// Gets the radio station from storage
        /// </summary>
        /// <param name="radioInstanceId">The instance Id of the radio station to get</param>
        /// <returns>The radio station, null if not found</returns>
        IRadioStationData FetchRadioStation(string radioInstanceId);

        /// <summary>
        /// Gets the HighQuality request flag corresponding to the station specified
        /// </summary>
        /// <returns>The HighQuality value for the station specified</returns>
        bool FetchRadioStationHighQuality(string radioInstanceId);

        /// <summary>
        /// Fetches the track by playIndex and a given radio station id
        /// </summary>
        /// <param name="radioInstanceId">The instance Id of the radio station to look for</param>
        /// <param name="playIndex">The play index of the track to look for</param>
        /// <returns>The track if found, null otherwise</returns>
        IRadioTrackData FetchTrack(string radioInstanceId, int playIndex);

        /// <summary>
        /// Fetches alls tracks for the specified radio station
        /// </summary>
        /// <param name="radioInstanceId">The instance Id of the radio station whose tracks we want to fetch</param>
        /// <returns>An enumerable list of tracks if found, an empty list otherwise</returns>
        IEnumerable<IRadioTrackData> FetchTracks(string radioInstanceId);

        /// <summary>
        /// Fetches all tracks in storage
        /// </summary>
        /// <returns>An enumerable list of tracks if found, an empty list otherwise</returns>
        IEnumerable<IRadioTrackData> FetchTracks();

        /// <summary>
        /// Fetches the specified number of tracks starting with a specified play index 
        /// for the specified radio station
        /// </summary>
        /// <param name="radioInstanceId">The instance Id of the radio station whose tracks we want to fetch</param>
        /// <param name="playIndex">The starting play index of the tracks to look for</param>
        /// <param name="numberToFetch">The number of tracks to fetch from playIndex</param>
        /// <returns>An enumerable list of tracks if found, an empty list otherwise</returns>
        IEnumerable<IRadioTrackData> FetchTracks(string radioInstanceId, int playIndex, int numberToFetch);

        /// <summary>
        /// Looks for the highest play index for the specified radio station
        /// </summary>
        /// <param name="radioInstanceId">
        /// The instance Id of the radio station whose tracks we want to fetch
        /// </param>
        /// <returns>The highest play index if found, null otherwise</returns>
        int? GetMaxPlayIndex(string radioInstanceId);

        /// <summary>
        /// Skip counts are kept per territory and must stay within IRadioSkipData.MaxAllowedSkips
        /// for the period.
        /// </summary>
        void IncrementStationSkipCount(string territory);

        /// <summary>
        /// Usage rows are read back through GetNextRadioUsage and completed by CompleteRadioUsages.
        /// </summary>
        void Insert(IRadioUsageData radioUsage);
        /// <summary>
        /// History rows are read and removed together by GetAndClearUserHistoryData.
        /// </summary>
        void Insert(UserHistoryData userHistory);

        /// <summary>
        /// Overwrites the stored count; pass zero to reset it after a success.
        /// </summary>
        void SetConsecutiveErrorCount(int count);

        /// <summary>
        /// Checks whether a track exists without loading it; it keys on the same pair as
        /// FetchTrack.
        /// </summary>
        bool TrackExists(string radioInstanceId, int playIndex);

        /// <summary>
        /// Updates the radio station
        /// </summary>
        /// <param name="radioStation">The station to update</param>
        void Update(IRadioStationData radioStation);

        /// <summary>
        /// Performs an update on the only skip data item
        /// </summary>
        /// <param name="skipData">The data to update with</param>
        void Update(IRadioSkipData skipData);

        /// <summary>
        /// Updates the only HighQualityAudioData item in the data store
        /// </summary>
        void Update(IRadioHighQualityAudioData highQualityAudioData);

        /// <summary>
        /// A separate entry point from Update(IRadioStationData), taking the same type.
        /// </summary>
        void UpdateRadioStation(IRadioStationData station);
    }
}

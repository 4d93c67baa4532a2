/*
 * Declares the asynchronous storage contract for radio: stations, their tracks, offline status,
 * play sessions and a StationRemoved event. Tracks are addressed by station id and index. They can
 * be deleted for a whole station or from a starting index onward, and purged by a time-to-live in
 * hours. A station can be looked up by id, by kind with offline status and type data, by API id,
 * or by artist list. Play session data can be read either by session id or by user id with seeds
 * serialised as JSON.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.Radio.History;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Utilities;

namespace Nokia.Entertainment.Music.Client.Models.Radio.Data
{
    internal interface IRadioDataContext : IInitialisable
    {
        Task DropDatabase();

        Task<RadioTrack> ReadRadioTrack(int stationId, int trackIndex);

        Task InsertRadioTracks(IList<RadioTrack> tracks);

        Task InsertRadioStation(RadioStation radioStation);

        Task<int> MaximumAvailableTrackIndex(int stationId);

        /// <summary>
        /// Unlike MaximumAvailableTrackIndex, this takes a station index as well as the station id.
        /// </summary>
        Task<int> MinimumAvailableTrackIndex(int stationId, int stationIndex);

        Task<bool> RadioTrackAtIndexExists(int stationId, int stationIndex);

        Task<int> UpdateRadioStation(RadioStation radioStation);

        event Action<RadioStation> StationRemoved;

        Task<IList<RadioStation>> RecentRadioStations(int maximum);

        Task<RadioStation> ReadCreateRadioStation(IList<string> artists);

        Task<IList<RadioStation>> ReadCreateRadioStations();

        Task<RadioStation> ReadRadioStation(int id);

        Task<RadioStation> ReadRadioStation(RadioStationKind stationType, OfflineStationStatus offlineStatus, string typeData);

        Task<RadioStation> ReadGarvaToStationByApiId(string apiId);

        Task<RadioTrack> ReadRadioTrackByTrackId(int stationId, string trackId);

        Task<int> ReadTrackCount(int id);

        Task<IList<RadioStation>> ReadOfflineRadioStations();

        Task<RadioStation> ReadOfflineRadioStation(string apiId);

        Task<RadioStation> ReadOfflineRadioStation(IList<string> artists);

        Task UpdateRadioStationOfflineStatus(RadioStation radioStation);

        Task DeleteTracks(int stationId);

        Task DeleteTracks(int stationId, int startingIndex);

        Task DeleteRadioStation(RadioStation radioStation);

        Task<IList<string>> ReadRadioTrackEntityIds();
     
        Task PurgeTracks(int stationId, int ttlInHours);

        Task<PlaySessionData> ReadPlaySessionDataAsync(string userId, string jsonSeeds);

        Task<PlaySessionData> ReadPlaySessionDataAsync(string sessionId);

        Task InsertPlaySessionDataAsync(PlaySessionData playSessionData);

        Task DeletePlaySessionDataAsync(string sessionId);
    }

    /// <summary>
    /// Streaming is zero, and the five names at the end share its value. Any of them therefore
    /// compares equal to Streaming and to a default OfflineStationStatus, and Enum.ToString may
    /// print any of those names for that value.
    /// </summary>
    public enum OfflineStationStatus
    {
        Streaming,
        Pending,
        Downloading,
        Complete,
        Failed,
        Removing,
        Resuming,

        // Other names used for a station that is not stored offline (only streamed).
        None = Streaming,
        NotOffline = Streaming,
        NotAdded = Streaming,
        NotAddedToLibrary = Streaming,
        NotDownloaded = Streaming
    }

    internal static class RadioDataConstants
    {
        public const int NoIndex = -1;
        /// <summary>
        /// A limit of fifty characters per field, compiled into callers as a const.
        /// </summary>
        public const int FieldCharacterLimit = 50;
    }
}

using System;
using System.Collections.Generic;
using Nokia.Music.Features.Offline.Types;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Playlists.Types;
using Nokia.Music.Features.Startup;
using Nokia.Music.Types;

namespace Nokia.Music.Features.RadioData
{
    /// <summary>
    /// Data context for dynamic stations, offline mixes and skips
    /// </summary>
    public interface IMusicDataContext
    {
        /// <summary>
        /// Records a dynamic station against the given session id.
        /// </summary>
        /// <param name="sessionId">The session id of the station</param>
        /// <param name="user">The user the station belongs to</param>
        /// <param name="seeds">The seeds used to create the station</param>
        /// <param name="shareId">The share id of the station</param>
        /// <param name="stationName">The name of the station</param>
        void CreateDynamicStation(string sessionId, Features.Account.IUserId user, SeedCollection seeds, string shareId, string stationName);

        /// <summary>
        /// Given a playlist and the last downloaded date, create a <see cref="Types.MixType.Offline"/> mix object.
        /// </summary>
        /// <param name="mix">The mix to base the offline mix on</param>
        /// <param name="lastDownloadedDate">The last downloaded date of the base mix. This will be used to determine if a refresh of the offline mix is necessary.</param>
        /// <returns>The ID of the newly created offline mix</returns>
        int CreateOfflineMix(Mix mix, DateTime lastDownloadedDate);

        /// <summary>
        /// Adds a track to an offline station.
        /// </summary>
        /// <param name="mix">The offline station the track belongs to</param>
        /// <param name="track">The track to add</param>
        /// <returns>The ID of the newly created track</returns>
        int CreateTrackForOfflineStation(Mix mix, IPlaylistItem track);

        /// <summary>
        /// Removes an offline mix from the repository.
        /// </summary>
        /// <param name="mix">The offline mix to remove.</param>
        void DeleteOfflineMix(Mix mix);

        /// <returns>The number of skips recorded since the given time.</returns>
        int FetchNumberOfSkipsSince(DateTime dateTime);

        /// <returns>The offline data assoicated with the given mix.</returns>
        OfflineMixData FetchOfflineMixData(Mix mix);

        /// <returns>The offline data for all mixes in the repository.</returns>
        IList<OfflineMixData> FetchOfflineMixesData();

        /// <returns>A list of Ids for assets of services currently used by offline stations</returns>
        IList<String> FetchOfflineServiceIdsInUse();

        /// <summary>
        /// Fetches Recent Artist Mixes 
        /// </summary>
        /// <returns>The list of recent Artist Mixes</returns>
        IList<Mix> FetchRecentArtistMixes(int? numberToFetch = null);

        /// <summary>
        /// Adds an artist mix to the recent artist mixes that FetchRecentArtistMixes returns.
        /// </summary>
        void AddArtistMix(Mix mix);

        /// <summary>
        /// Updates an offline mix (at the database level) with its next playable track.
        /// </summary>
        /// <param name="mix">the mix to update</param>
        /// <param name="index">the track index of its next playableindex</param>
        void UpdateOfflineMixNextTrackIndex(Mix mix, int index);

        /// <summary>
        /// Fetches all the tracks in the given offline mix.
        /// </summary>
        /// <param name="mix">The mix for which to fetch the tracks.</param>
        /// <returns>A collection of tracks.</returns>
        IList<OfflineTrackData> FetchTracksForOfflineMix(Mix mix);


        /// <summary>
        /// Gets the play session for the given dynamic station (aka 'playlist').
        /// </summary>
        /// <param name="user">The user the station belongs to.</param>
        /// <param name="seeds">The seeds used to create the station.</param>
        /// <param name="shareId">The share id of the station.</param>
        /// <returns>The play session - could be null if the station does not exist.</returns>
        PlaySession GetDynamicStation(Features.Account.IUserId user, SeedCollection seeds, string shareId);

        /// <returns>A collection of dynamic stations (playlists)</returns>        
        IList<Mix> GetDynamicStations(int maxStations);

        /// <summary>
        /// Called to indicate that an offline mix is now complete.
        /// The last downloaded date will be noted in the DB.
        /// </summary>
        /// <param name="mix">The mix which has completed downloading.</param>
        void MarkOfflineMixComplete(Mix mix);

        /// <summary>
        /// Marks the offlineTrack as 'ready to use', identified by the TrackId
        /// </summary>
        /// <param name="trackId">The Track Id.</param>
        void MarkOfflineTrackAsReady(int trackId);

        /// <summary>
        /// Records a skip in a mix.
        /// </summary>
        void RecordGarvaToSkip();


        /// <summary>
        /// Removes a dynamic station from the record by a given seed collection.
        /// </summary>
        /// <param name="seeds">The seed collection used to create the station.</param>
        void RemoveDynamicStation(SeedCollection seeds);

        /// <summary>
        /// Clears all recorded skips.
        /// </summary>
        void ResetSkips();

        /// <summary>
        /// Updates an offline mix for refreshing.  The mix will be updated with the new last-downloaded date
        /// and any existing mix tracks which have not yet been played in the station will be removed
        /// from the offline mix (i.e the remaining unplayed tracks are effectively removed from the station).
        /// However, once the refresh is complete the unplayed tracks will magically re-appear.
        /// </summary>
        /// <param name="mix">The Mix/Station to update for refreshing.</param>
        /// <param name="lastDownloadedDateTime">The new last downloaded mix time for the station.</param>
        void UpdateOfflineMixForRefresh(Mix mix, DateTime lastDownloadedDateTime);

        /// <summary>
        /// Set an upcoming download session Id against a particular Mix/StationId.
        /// </summary>
        /// <param name="mix">The Mix/Station that a session is upcoming for</param>
        /// <param name="sessionId">The upcoming sesison Id for the Mix/Station</param>
        void UpdateOfflineMixSessionId(Mix mix, string sessionId);

        /// <summary>
        /// Removes the offline track with this id. Ids are the ones CreateTrackForOfflineStation
        /// returned, the same ids that MarkOfflineTrackAsReady takes.
        /// </summary>
        void RemoveOfflineTrack(int trackId);

        /// <summary>
        /// Removes a Mix from the as a created station
        /// </summary>
        /// <param name="mix">Mix to be removed</param>
        void RemoveCreatedStation(Mix mix);

        /// <summary>
        /// This overload looks a station up by session id, not by seeds, and hands back its session
        /// data. Unlike the seed overload it returns a value, so callers can use what was stored
        /// before it went.
        /// </summary>
        IDynamicSessionData RemoveDynamicStation(string sessionId);
    }
}

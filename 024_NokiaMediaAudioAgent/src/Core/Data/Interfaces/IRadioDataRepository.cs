namespace Nokia.Media.AudioAgent.Core.Data.Interfaces
{
    using System.Collections.Generic;
    using Nokia.Media.AudioAgent.Core.Data.Types;
    using Nokia.Music.Types;

    /// <summary>
    /// Specifies the standard background audio radio repository
    /// </summary>
    /// <remarks>Can only be used from the Background Agent as it requires exclusive access to the database</remarks>
    public interface IRadioDataRepository : IRadioDataRepositoryBase
    {
        /// <summary>
        /// Adds the specified radio track to storage
        /// </summary>
        /// <param name="track">The track to add</param>
        void Add(IRadioTrackData track);

        /// <summary>
        /// Adds the specified radio tracks to storage
        /// </summary>
        /// <param name="tracks">The tracks to add</param>
        void Add(IEnumerable<IRadioTrackData> tracks);

        /// <summary>
        /// Determines if there is an artist radio station present in storage for the specified set of artists
        /// </summary>
        /// <param name="artists">The collection of artists to test for the presence of</param>
        /// <param name="playbackMode">The playback mode to check for</param>
        /// <returns>True if any artist radio station exists for those artists, false if not</returns>
        /// <remarks>Only supports one artist being passed in as a collection as we only have one seed per radio station</remarks>
        bool ArtistRadioStationExists(IEnumerable<string> artists, RadioPlaybackMode playbackMode);

        /// <summary>
        /// Completes all non-completed playback usage logging in this instance of the database
        /// </summary>
        /// <remarks>We do it this way so that the service verifies the correct values and that no app sleep/hibernate time is included in the seconds played value</remarks>
        void CompleteRadioUsages();

        /// <summary>
        /// Deletes the specified play session from storage
        /// </summary>
        /// <param name="playSession">The play session to delete</param>
        /// <remarks>Since the identifier is unknown at the time of deletion, it is the caller's responsibility to only ever provide instances that were fetched by the data repository</remarks>
        void DeletePlaySession(IPlaySession playSession);

        /// <summary>
        /// Deletes a radio station from storage
        /// </summary>
        /// <param name="radioInstanceId">The instance Id of the radio station to delete</param>
        void DeleteRadioStation(string radioInstanceId);

        /// <summary>
        /// The id is the integer key of the usage row, as held in IRadioUsageData.Id.
        /// </summary>
        void DeleteRadioUsage(int id);

        /// <summary>
        /// Deletes a recent song history
        /// </summary>
        /// <param name="artist">the artist</param>
        /// <param name="name">the title of the song</param>
        void DeleteRecentSong(string artist, string name);

        /// <summary>
        /// Deletes the specified radio tracks from storage
        /// </summary>
        /// <param name="radioTracks">The tracks to delete</param>
        void DeleteTracks(IEnumerable<IRadioTrackData> radioTracks);

        /// <summary>
        /// Deletes the specified radio station's tracks from storage
        /// </summary>
        /// <param name="radioStationId">The radio station whose tracks to delete</param>
        void DeleteTracks(string radioStationId);

        /// <summary>
        /// Fetches all radio stations from storage
        /// </summary>
        /// <returns>A list of radio stations</returns>
        IList<IRadioStationData> FetchAllRadioStations();

        /// <summary>
        /// Fetches the artist radio request data for the specified instance
        /// </summary>
        /// <param name="radioInstanceId">The instance Id of the request to look for</param>
        /// <returns>The artist radio request data if found, null otherwise</returns>
        IArtistRadioRequestData FetchArtistRadioRequestData(string radioInstanceId);

        /// <summary>
        /// Fetches the initiliastion status of the station
        /// </summary>
        /// <param name="radioInstanceId">The instance Id of the database station to check</param>
        /// <returns>The initialisation status if the station was found, <see cref="RadioInitialisationStatus.None"/> otherwise</returns>
        RadioInitialisationStatus FetchInitialisationStatus(string radioInstanceId);

        /// <summary>
        /// Fetches the garvato request data for the specified instance
        /// </summary>
        /// <param name="radioInstanceId">The instance Id of the request to look for</param>
        /// <returns>The garvato request data if found, null otherwise</returns>
        IGarvaToRequestData FetchGarvaToRequestData(string radioInstanceId);
        
        /// <summary>
        /// Fetches the garvato request data for the specified request params
        /// </summary>
        /// <param name="radioStationApiId">The Id to request</param>
        /// <returns>The garvato request data if found, null otherwise</returns>
        IEnumerable<IGarvaToRequestData> FetchGarvaToRequestDataByRequestParams(string radioStationApiId);

        /// <summary>
        /// Fetches the latest radio station by request params
        /// </summary>
        /// <param name="radioStationApiId">The Id of the station to search for</param>
        /// <param name="playbackMode">The specific playback mode to filter tracks on</param>
        /// <returns>
        /// Returns null if the station was not found, or if the station was outdated relative to the expiry; returns an IRadioStationData object otherwise
        /// </returns>
        IRadioStationData FetchGarvaToStationByRequestParams(string radioStationApiId, RadioPlaybackMode playbackMode);
        
        /// <summary>
        /// Whether the mvh new list has been updated
        /// </summary>
        /// <param name="radioInstanceId">The instance Id of the radio task</param>
        /// <returns>True if the mvh new list has been updated, else false</returns>
        bool FetchMvhNewListUpdated(string radioInstanceId);

        /// <summary>
        /// Fetches the latest radio station by request params
        /// </summary>
        /// <param name="radioStationId">The Id of the station to search for</param>
        /// <param name="playbackMode">The specific playback mode to filter tracks on</param>
        /// <returns>
        /// Returns null if the station was not found, or if the station was outdated relative to the expiry; returns an IRadioStationData object otherwise
        /// </returns>
        IRadioStationData FetchPlayMeRadioStationByRequestParams(string radioStationId, RadioPlaybackMode playbackMode);
        
        /// <summary>
        /// Fetches the filter data for PlayMe radio stations
        /// </summary>
        /// <param name="radioInstanceId">The instance Id to fetch with</param>
        /// <returns>The data of PlayMe radio stations according to the instanceId</returns>
        IPlayMeRequestData FetchPlayMeRequestData(string radioInstanceId);
        
        /// <summary>
        /// Fetches a cached PlaySession
        /// </summary>
        /// <param name="sessionId">The session Id of the play session to fetch</param>
        /// <returns>Cached PlaySession</returns>
        PlaySessionData FetchPlaySession(string sessionId);
        
        /// <summary>
        /// Fetches a cached PlaySession
        /// </summary>
        /// <param name="userId">The user Id of the play session to fetch</param>
        /// <param name="seeds">The seeds of the play session to fetch</param>
        /// <returns>Cached PlaySession</returns>
        PlaySessionData FetchPlaySession(string userId, string seeds);

        /// <summary>
        /// Fetches the preview radio request data for the specified instance
        /// </summary>
        /// <param name="radioInstanceId">The instance Id of the request to look for</param>
        /// <returns>The preview radio request data if found, null otherwise</returns>
        IPreviewRadioRequestData FetchPreviewRadioRequestData(string radioInstanceId);

        /// <summary>
        /// Fetches the latest radio station of the specified type
        /// </summary>
        /// <param name="entityId">The entity id of the station to search for</param>
        /// <param name="playbackMode">The specific playback mode to filter tracks on</param>
        /// <returns>
        /// Returns an IRadioStationData object if a station was found, null otherwise
        /// </returns>
        IRadioStationData FetchPreviewRadioStationByRequestParams(string entityId, RadioPlaybackMode playbackMode);

        /// <summary>
        /// Retrieves the RecentlyPlayedTrackData items from the data store
        /// </summary>
        /// <returns>The recently played album.</returns>
        IList<IRecentlyPlayedTrackData> FetchRecentlyPlayedAlbums(IRecentlyPlayedTrackData trackToExclude, int count = 4);

        /// <summary>
        /// Retrieves the RecentlyPlayedTrackData items from the data store
        /// </summary>
        /// <returns>The recently played track.</returns>
        IList<IRecentlyPlayedTrackData> FetchRecentlyPlayedTracks(int count = 200);

        /// <summary>
        /// Returns the count of tracks still to play for the station instance.
        /// </summary>
        int FetchTracksRemaining(string radioInstanceId);

        /// <summary>
        /// Retrieves all the user history data that needs to be sent back to the service. At the same time the user history data is cleared from the datastore.
        /// It is the responsibility of the caller to save/die properly after
        /// calling this method in order to not lose the reported data.
        /// </summary>
        IList<UserHistoryData> GetAndClearUserHistoryData();

        /// <summary>
        /// Passing true for refresh re-reads the count from storage instead of using a held value.
        /// </summary>
        int GetConsecutiveErrorCount(bool refresh);

        /// <summary>
        /// Retrieves the last played radio tracks
        /// </summary>
        /// <returns>Null if no radio track data available. Else the RadioTrackData item of the last played track.</returns>
        IRadioTrackData GetLastPlayedRadioItem();

        /// <summary>
        /// Returns the last Radio usage data item in the data store for the station specified
        /// </summary>
        /// <returns>The last Radio usage data item in the data store</returns>
        RadioUsageData GetLastRadioUsageData(string radioStation);

        /// <summary>
        /// Returns the next usage record waiting to be processed, one record per call.
        /// </summary>
        IRadioUsageData GetNextRadioUsage();

        /// <summary>
        /// Returns the number of recently played track items in the data store
        /// </summary>
        int GetRecentlyPlayedTracksCount();

        /// <summary>
        /// Retrieves the specific track within a radio station using its instanceId
        /// </summary>
        /// <param name="entityId">The track entity Id</param>
        /// <param name="radioInstanceId">The instance id</param>
        /// <returns>The track if found, else null</returns>
        IRadioTrackData GetTrackById(string radioInstanceId, string entityId);
        
        /// <summary>
        /// Inserts the specified radio station into storage
        /// </summary>
        /// <param name="radioStation">The radio station to insert</param>
        void Insert(IRadioStationData radioStation);

        /// <summary>
        /// Inserts the specified radio skip data into storage
        /// </summary>
        /// <param name="skipData">The radio request data to insert</param>
        void Insert(IRadioSkipData skipData);

        /// <summary>
        /// Inserts the specified radio request data into storage
        /// </summary>
        /// <param name="requestData">The radio request data to insert</param>
        void Insert(IRadioRequestData requestData);

        /// <summary>
        /// History can grow past the limit, so follow inserts with SlimRecentlyPlayedTrackList to
        /// keep it at the default cap of 200.
        /// </summary>
        void Insert(IRecentlyPlayedTrackData recentlyPlayedTrack);

        /// <summary>
        /// Other comments here describe a single high quality settings item, so insert only when
        /// none exists and use Update otherwise.
        /// </summary>
        void Insert(IRadioHighQualityAudioData highQualityAudioData);
        
        /// <summary>
        /// Play sessions are looked up later by session id, or by user id and seeds.
        /// </summary>
        void Insert(IPlaySession playSession);
        
        /// <summary>
        /// Rewinds the mix paging parameter (IGarvaToRequestData.PageStartIndex) so the next page
        /// request starts from the beginning.
        /// </summary>
        void ResetRadioRequestPageStartIndex(string radioInstanceId);

        /// <summary>
        /// Resets the only <see cref="IRadioSkipData"/> item.
        /// </summary>
        void ResetSkipData();

        /// <summary>
        /// Ensures the recently played track history doesn't exceed the specified number of entries
        /// </summary>
        void SlimRecentlyPlayedTrackList(int count = 200);

        /// <summary>
        /// Update radio station initial status in place
        /// </summary>
        /// <param name="radioInstanceId">The instance Id of the database station to update</param>
        /// <param name="initialisationStatus">The new initialisation status to set</param>
        void Update(string radioInstanceId, RadioInitialisationStatus initialisationStatus);

        /// <summary>
        /// Update radio track information in place
        /// </summary>
        /// <param name="radioTrack">The track to update</param>
        void Update(IRadioTrackData radioTrack);

        /// <summary>
        /// Update radio tracks information in place
        /// </summary>
        /// <param name="radioTracks">The tracks to update</param>
        /// <remarks>It is assumed all tracks belong to the same radio station</remarks>
        void Update(IEnumerable<IRadioTrackData> radioTracks);

        /// <summary>
        /// Updates the specified request data into storage
        /// </summary>
        /// <param name="requestData">The radio station to update</param>
        void Update(IRadioRequestData requestData);

        /// <summary>
        /// Records which station instance is active; FetchActiveRadioInstanceId reads this back.
        /// </summary>
        void UpdateActiveRadioInstanceId(string radioInstanceId);

        /// <summary>
        /// Updates RadioUsageData item in the data store for the last element
        /// </summary>
        void UpdateRadioUsage(string entityId, string stationSeed, double secondsPlayed, double playPercentage, bool skipped);

        /// <summary>
        /// Mix and product events are stored in separate tables, each with its own fetch and delete
        /// methods.
        /// </summary>
        void AddMix(UserEvent userEvent);
        /// <summary>
        /// Returns the stored mix events; remove handled ones with Delete(MixEventData).
        /// </summary>
        IEnumerable<MixEventData> FetchMixes();
        /// <summary>
        /// Updates a stored mix event; the parameter is a MixEventData despite its name.
        /// </summary>
        void Update(MixEventData highQualityAudioData);
        /// <summary>
        /// Stores a product event taken from the user event.
        /// </summary>
        void AddProduct(UserEvent userEvent);
        /// <summary>
        /// Returns the stored product events; remove handled ones with DeleteProducts.
        /// </summary>
        IEnumerable<ProductEventData> FetchProducts();
        /// <summary>
        /// Deletes only the given product event rows.
        /// </summary>
        void DeleteProducts(List<ProductEventData> userEvents);
        /// <summary>
        /// Deletes one stored mix event.
        /// </summary>
        void Delete(MixEventData mixData);
        /// <summary>
        /// Deletes every play session stored for this user and seed JSON.
        /// </summary>
        void DeletePlaySessions(string userId, string jsonSeed);

        /// <summary>
        /// Deletes every play session stored for this user.
        /// </summary>
        void DeletePlaySessions(string userId);
    }
}

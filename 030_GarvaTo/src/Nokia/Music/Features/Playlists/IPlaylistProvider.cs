namespace Nokia.Music.Features.Playlists
{
    #region Using Directives

    using System.Threading.Tasks;
    using Nokia.Music.Features.Errors;
    using Nokia.Music.Features.Utilities;
    using Nokia.Music.Types;

    #endregion

    /// <summary>
    /// Defines a playlist data provider that can provide a playlist.
    /// </summary>
    public interface IPlaylistProvider: IInitialisable
    {
        /// <summary>
        /// Gets the error state that occurred while attempted to retrieve details of the playlist.
        /// </summary>
        GarvaToErrorState ErrorState { get;}

        /// <summary>
        /// Gets a value representing the Id of the playlist.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Gets the name of the playlist.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the session Id if the playlist has one.
        /// </summary>
        string SessionId { get; }

        /// <summary>
        /// Gets the collection of seeds for the playlist
        /// </summary>
        SeedCollection Seeds { get; }

        /// <summary>
        /// Gets a value indicating whether or not the playlist is a streaming playlist.
        /// </summary>
        bool IsStreamingPlaylist { get; }

        /// <summary>
        /// Gets a value indicating whether or not the playlist is skip restricted.
        /// </summary>
        bool IsSkipRestricted { get; }

        /// <summary>
        /// Gets a value indicating whether or not the playlist can be shuffled.
        /// </summary>
        bool CanShuffle { get; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the playback state of the playlist is shuffled.
        /// </summary>
        bool IsShuffled { get; set; }

        /// <summary>
        /// Gets a value indicating whether or not the playlist can be repeated.
        /// </summary>
        bool CanRepeat { get; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the playback state of the playlist is repeating.
        /// </summary>
        bool IsRepeating { get; set; }

        /// <summary>
        /// Gets a value indicating whether or not there is another item in the playlist after the current playlist item.
        /// </summary>
        bool HasNext { get; }

        /// <summary>
        /// Gets a value indicating whether or not there is another item in the playlist before the current playlist item.
        /// </summary>
        bool HasPrevious { get; }

        /// <summary>
        /// Moves the playlist forwards one item.
        /// </summary>
        /// <returns>The new current item. Or null if there are no items or only one item in the playlist.</returns>
        Task<IPlaylistItem> NextAsync();

        /// <summary>
        /// Retrieves the current item in the playlist.
        /// </summary>
        /// <returns>The current item.</returns>
        Task<IPlaylistItem> CurrentAsync();
        
        /// <summary>
        /// Refreshes any tracks that are not the current one. This is so all previous/next tracks are up to date e.g. in repeat mode.
        /// </summary>
        /// <returns>An awaitable task.</returns>
        Task RefreshAsync();

        /// <summary>
        /// Moves the playlist back once item.
        /// </summary>
        /// <returns>The new current item. Or null if there are no items or only one item in the playlist.</returns>
        Task<IPlaylistItem> PreviousAsync();

        /// <summary>
        /// Resets the playlist provider data.
        /// </summary>
        void Reset();
    }
}

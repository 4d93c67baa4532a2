namespace Nokia.Media.MusicClient.Models.AppTile
{
    /// <summary>
    /// Tile images belong to the signed-in user, so they must be reset when the session ends.
    /// </summary>
    public interface IAppTileModel
    {
        /// <summary>
        /// Removes user tile images, used at the end of a user session
        /// </summary>
        void ResetAppTile();

        /// <summary>
        /// Update the images used for the live app tile based on current user state
        /// </summary>
        void UpdateAppTileImages();
    }
}

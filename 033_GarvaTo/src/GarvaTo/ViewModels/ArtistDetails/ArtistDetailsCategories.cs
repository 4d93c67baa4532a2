namespace GarvaTo.ViewModels.ArtistDetails
{
    /// <summary>
    /// Artist details categories in the Pano view.
    /// </summary>
    public enum ArtistDetailsCategories
    {
        /// <summary>
        /// The Biography category showing an Artist's detailed information and happens to be the default view/state.
        /// </summary>
        Biography,

        /// <summary>
        /// The Track category showing an Artist's related tracks.
        /// </summary>
        Track,

        /// <summary>
        /// The Album category showing an Artist's related albums.
        /// </summary>
        Album
    }
}

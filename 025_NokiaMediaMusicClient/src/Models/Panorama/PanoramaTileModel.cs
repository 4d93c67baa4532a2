using Nokia.Media.MusicClient.Models.Tile;
using Nokia.Media.MusicClient.Translations;

namespace Nokia.Media.MusicClient.Models.Panorama
{
    /// <summary>
    /// The model of the panorama tiles.
    /// </summary>
    public sealed class PanoramaTileModel : TileModelBase, IPanoramaTileModel
    {
        #region Constants

        private const string CreateRadioTileIconUri = "/Theme/Resources/Icons/CreateTileIcon.png";

        private const string FavouritesTileIconUri = "/Theme/Resources/Icons/FavouritesTileIcon.png";

        private const string MyMusicTileIconUri = "/Theme/Resources/Icons/MyMusicTileIcon.png";

        private const string OfflineTileIconUri = "/Theme/Resources/Icons/OfflineTileIcon.png";

        private const string RadioTileIconUri = "/Theme/Resources/Icons/MixesTileIcon.png";

        private const string StoreTileIconUri = "/Theme/Resources/Icons/StoreTileIcon.png";

        #endregion

        #region Public methods

        /// <summary>
        /// Pins the MyMusic tile link.
        /// </summary>
        public void PinMyMusic()
        {
            // Each pin method pairs a localised title, an icon and the page the tile opens. The
            // page string is also the key that IsBasePinned looks up.
            this.RenderTile(Resource.PanoramaMyMusicLink, MyMusicTileIconUri, "/Pages/MyMusic/MyMusic.xaml");
        }

        /// <summary>
        /// Pins the special My Creations radio.
        /// </summary>
        public void PinCreateRadio()
        {
            this.RenderTile(Resource.PanoramaCreateMixLink, CreateRadioTileIconUri, "/Pages/Radio/RadioCreate.xaml");
        }

        /// <summary>
        /// Pins the favourites page.
        /// </summary>
        public void PinFavourites()
        {
            // pivotIndex=1 opens the Inbox page on its second pivot, which is the favourites pivot
            // this tile targets.
            this.RenderTile(Resource.PanoramaMenuFavouritesLink, FavouritesTileIconUri, string.Format("/Pages/NotificationInbox/Inbox.xaml?pivotIndex={0}", 1));
        }

        /// <summary>
        /// Pins the offline radio tile link.
        /// </summary>
        public void PinOfflineRadio()
        {
            this.RenderTile(Resource.PanoramaOfflineLink, OfflineTileIconUri, "/Pages/Radio/RadioOffline.xaml");
        }

        /// <summary>
        /// Pins the radio tile link.
        /// </summary>
        public void PinRadio()
        {
            this.RenderTile(Resource.PanoramaRadioLink, RadioTileIconUri, "/Pages/Radio/RadioMixes.xaml");
        }

        /// <summary>
        /// Pins the store tile link.
        /// </summary>
        public void PinStore()
        {
            this.RenderTile(Resource.PanoramaStoreLink, StoreTileIconUri, "/Pages/Store/StoreMain.xaml");
        }

        #endregion
    }
}

/*
 * Holds relative XAML page paths used as navigation targets. Paths without a query are used as
 * they stand. The others carry numbered placeholders such as {0} and {1}, which are meant for
 * string.Format, and the argument order follows the placeholder numbers, not the order of the keys
 * in the query. string.Format inserts the values exactly as given, so a name that contains
 * characters such as & or = needs escaping before it is formatted.
 */
using System.Diagnostics.CodeAnalysis;

namespace Nokia.Media.MusicClient.Pages
{
    [CoverageExcludeAttribute]
    public static class PageUri
    {
        public const string About = "/Pages/Settings/About.xaml";
        public const string Licences = "/Pages/Settings/Licences.xaml";
        public const string StoreMain = "/Pages/Store/StoreMain.xaml";
        /// <summary>
        /// Genre id first, then name: string.Format(StoreGenreDrilldown, "12", "Rock") gives
        /// "/Pages/Store/StoreGenreDrilldown.xaml?genreId=12&amp;genreName=Rock".
        /// </summary>
        public const string StoreGenreDrilldown = "/Pages/Store/StoreGenreDrilldown.xaml?genreId={0}&genreName={1}";
        public const string ArtistBiography = "/Pages/Store/ArtistBiography.xaml?artistName={0}";
        public const string ArtistImageGalleryFull = "/Pages/Store/ArtistImageGalleryFull.xaml?artistName={0}";
        public const string ArtistImageGalleryGrid = "/Pages/Store/ArtistImageGalleryGrid.xaml?artistName={0}";
        public const string ArtistSelector = "/Pages/NotificationInbox/ArtistSelector.xaml";
        /// <summary>
        /// Artist id is argument 0 and the artist name is argument 1, the same order as
        /// GigFinderArtistDrilldown.
        /// </summary>
        public const string ArtistTweetsList = "/Pages/Store/ArtistTweetsList.xaml?artistId={0}&artistName={1}";
        public const string AudioSettings = "/Pages/Settings/AudioSettings.xaml";
        public const string DebugMenu = "/Pages/Debugging/DebugMenuPage.xaml";
        public const string Diagnostics = "/Pages/Settings/Diagnostics.xaml";
        public const string Downloads = "/Pages/DownloadManager/DownloadManager.xaml";
        public const string ExceptionsLog = "/Pages/Debugging/ExceptionsLog.xaml";
        public const string FavouritesSettings = "/Pages/Settings/FavouritesSettings.xaml";
        public const string FirstTimeUseSelectMix = "/Pages/FTU/FTUSelectMix.xaml";
        public const string GigFinderArtistDrilldown = "/Pages/GigFinder/GigFinderArtistDrilldown.xaml?artistId={0}&artistName={1}";
        /// <summary>
        /// The query key GigKey is capitalised, unlike most keys here, and must be read back with
        /// exactly that spelling.
        /// </summary>
        public const string GigFinderEventDrilldown = "/Pages/GigFinder/GigFinderEventDrilldown.xaml?GigKey={0}";
        public const string GigFinderMain = "/Pages/GigFinder/GigFinderMain.xaml";
        public const string GigFinderSearch = "/Pages/GigFinder/GigFinderSearch.xaml";
        public const string GigFinderVenueDrilldown = "/Pages/GigFinder/GigFinderVenueDrilldown.xaml?venueId={0}";
        /// <summary>
        /// Takes a single argument, the pivot index to open.
        /// </summary>
        public const string Inbox = "/Pages/NotificationInbox/Inbox.xaml?pivotIndex={0}";
        public const string LandingPage = "/Pages/LandingPage.xaml";
        public const string LiveTileNotification = "/Pages/Notifications/LiveTileNotification.xaml?source={0}&artist={1}";
        public const string LocationSettings = "/Pages/Settings/LocationSettings.xaml";
        public const string MainPage = "/Pages/Main/MainPage.xaml";
        public const string MyMusic = "/Pages/MyMusic/MyMusic.xaml";
        public const string MyMusicAlbum = "/Pages/MyMusic/MyMusicAlbum.xaml";
        public const string MyMusicArtist = "/Pages/MyMusic/MyMusicArtist.xaml";
        public const string MyMusicGenre = "/Pages/MyMusic/MyMusicGenre.xaml";
        public const string MyMusicPlaylist = "/Pages/MyMusic/MyMusicPlaylist.xaml";
        public const string AutoRefreshPage = "/Pages/Settings/AutoRefreshSettings.xaml";
        public const string NotSupportedDevice = "/Pages/NotSupported/NotSupportedDevice.xaml";
        public const string NotSupportedOS = "/Pages/NotSupported/NotSupportedOS.xaml";
        public const string Nps = "/Pages/Settings/NetPromoterScore.xaml";
        public const string Player = "/Pages/Player/Player.xaml";
        public const string PlayerHistory = "/Pages/PlayerHistory/PlayerHistory.xaml";
        /// <summary>
        /// The single placeholder fills the InitPayment key, which is also capitalised.
        /// </summary>
        public const string Premium = "/Pages/Premium/Premium.xaml?InitPayment={0}";
        public const string PremiumDetails = "/Pages/Settings/PremiumDetails.xaml";
        public const string PrivacySettings = "/Pages/Settings/PrivacySettings.xaml";
        public const string RadioArtistCreate = "/Pages/Radio/ArtistRadioCreation.xaml";
        /// <summary>
        /// Same page as RadioArtistSearch, but with a fixed firstSearch=true query and no
        /// placeholder.
        /// </summary>
        public const string RadioArtistFirstSearch = "/Pages/Radio/ArtistSearch.xaml?firstSearch=true";
        public const string RadioArtistSearch = "/Pages/Radio/ArtistSearch.xaml";
        public const string RadioCreate = "/Pages/Radio/RadioCreate.xaml";
        public const string RadioDrilldown = "/Pages/Radio/RadioDrilldown.xaml?categoryId={0}&categoryName={1}";
        public const string RadioMixes = "/Pages/Radio/RadioMixes.xaml";
        public const string RadioOffline = "/Pages/Radio/RadioOffline.xaml";
        public const string RedeemNmuVoucher = "/Pages/NMU/RedeemNmuVoucher.xaml";
        public const string RedeemVoucher = "/Pages/Settings/RedeemVoucher.xaml";
        public const string ScanPcPage = "/Pages/Settings/ScanPCHelp.xaml";
        /// <summary>
        /// The single placeholder fills isFirstTimeUse.
        /// </summary>
        public const string SelectArtistsFtu = "/Pages/FTU/SelectArtistsFTU.xaml?isFirstTimeUse={0}";
        public const string Settings = "/Pages/Settings/Settings.xaml";
        public const string Share = "/Pages/Share/Share.xaml";
        /// <summary>
        /// The name appears first in the query, but it takes argument 1 and the id takes argument
        /// 0. For example, string.Format(StoreArtistDrilldown, "42", "Abba") gives
        /// "...?artistName=Abba&amp;artistId=42".
        /// </summary>
        public const string StoreArtistDrilldown = "/Pages/Store/StoreArtistDrilldown.xaml?artistName={1}&artistId={0}";
        /// <summary>
        /// Three arguments, in this order: product id, product name and product type.
        /// </summary>
        public const string StoreProductDrilldown = "/Pages/Store/StoreProductDrilldown.xaml?productId={0}&productName={1}&productType={2}";
        /// <summary>
        /// The search text is inserted as given, so text containing &amp; or # changes the query
        /// unless it is escaped first.
        /// </summary>
        public const string StoreSearchResults = "/Pages/Store/SearchResults.xaml?searchText={0}";
        public const string VoucherRedeemed = "/Pages/Settings/VoucherRedeemed.xaml";
        public const string WelcomePrompt = "/Pages/FTU/WelcomePrompt.xaml";
    }
}

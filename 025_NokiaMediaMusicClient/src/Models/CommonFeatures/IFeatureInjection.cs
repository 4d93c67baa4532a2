using Nokia.Music.Features.Account;
using Nokia.Music.Features.Favourites;
using Nokia.Music.Features.Lyrics;
using Nokia.Music.Features.UserHistory;
using Nokia.Music.Features.Notifications;
using Nokia.Music.Features.SoftwareUpdate;
using Nokia.Music.Features.MusicScanner;

namespace Nokia.Media.MusicClient.Models.CommonFeatures
{
    /// <summary>
    /// Create methods return a new instance on every call. AccountInstance returns whatever
    /// instance currently exists.
    /// </summary>
    public interface IFeatureInjection
    {
        /// <summary>
        /// Produces the current account instance, this may not be initialised in time - there is no way to tell this though so limit calls
        /// </summary>
        IAccount AccountInstance { get; }

        /// <summary>
        /// Produces a new favourite artists cache file instance
        /// </summary>
        /// <returns>A favourite artists cache instance</returns>
        IFavouriteArtistsCache CreateFavouriteArtistsCache();

        /// <summary>
        /// Produces a new favourite updater instance
        /// </summary>
        /// <returns>A favourite updater instance</returns>
        IFavouriteUpdater CreateFavouriteUpdater();

        /// <summary>
        /// Produces a new lyrics data service client
        /// </summary>
        /// <returns>A lyrics data service client</returns>
        ILyrics CreateLyrics();

        /// <summary>
        /// Produces a new music scanner instance
        /// </summary>
        /// <returns>A music scanner instance</returns>
        IMusicScanner CreateMusicScanner();

        /// <summary>
        /// Creates a new instance of <see cref="INotificationInbox"/>.
        /// </summary>
        /// <returns>A newly initialised instance.</returns>
        INotificationInbox CreateNotificationInbox();

        /// <summary>
        /// Produces a new user history batcher
        /// </summary>
        /// <returns>A user history batcher</returns>
        IUserHistoryBatcher CreateUserHistoryBatcher();

        /// <summary>
        /// Produces a new update engine.
        /// </summary>
        /// <returns>A newly initialised instance</returns>
        IUpdateEngine CreateUpdateEngine();

        /// <summary>
        /// Creates a new instance of <see cref="IUserAnalytics"/>
        /// </summary>
        /// <returns>A newly initialised instance.</returns>
        UserHistory.IUserHistoryAnalytics CreateUserAnalytics();
    }
}

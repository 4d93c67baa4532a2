/*
 * Supplies the music feature layer with its service objects, assembled from kernel-resolved
 * dependencies. Some products are cached in static fields, so every FeatureInjection instance
 * shares one favourite-artists cache, favourite updater, user-history batcher and analytics
 * object. The updater and analytics reuse that cached cache and batcher rather than building their
 * own. The account is cached per instance behind a static lock. Lyrics, music scanner,
 * notification inbox and update engine are built anew on every call, each with its own music
 * client, and the scanner walks a snapshot of the phone's media library through
 * MusicLibraryIterator.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Phone.Reactive;
using Nokia.Media.MusicClient.Models.Subscription;
using Nokia.Music;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Favourites;
using Nokia.Music.Features.Lyrics;
using Nokia.Music.Features.MusicScanner;
using Nokia.Music.Features.Notifications;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.SoftwareUpdate;
using Nokia.Music.Features.UserHistory;
using Nokia.Music.Features.Utilities.Timers;
using Nokia.Music.Private;
using Nokia.Music.Types;
using Nokia.Media.MusicClient.DependencyInjection;
using Nokia.Music.Features.NetworkInformation;

namespace Nokia.Media.MusicClient.Models.CommonFeatures
{
    public sealed class FeatureInjection : IFeatureInjection
    {
        /// <summary>
        /// Static, so the lock is shared by all instances while _account itself is per instance.
        /// </summary>
        private static object _accountLock = new object();
        private static FavouriteArtistsCache _favouriteArtistsCache;
        private static IFavouriteUpdater _favouriteUpdater;
        private static IUserHistoryBatcher _userHistoryBatcher;
        private static UserHistory.IUserHistoryAnalytics _userHistoryAnalytics;

        #region Private Interface

        /// <summary>
        /// Each of these private properties asks its kernel accessor on every read rather than
        /// caching the result.
        /// </summary>
        private IDispatcher Dispatcher { get { return Kernel_Dispatcher.Get(0); } }
        private IFavouriteAlerter FavouriteAlerter { get { return Kernel_FavouriteAlerter.Get(0); } }
        private IMusicClientFactory MusicApiFactory { get { return Kernel_MusicClientFactory.Get(0); } }
        private IPlayPosition PlayPosition { get { return Kernel_PlayPosition.Get(0); } }
        private Nokia.Utilities.Serialisation.ISerialiser Serialiser { get { return Kernel_Serialiser.Get(0); } }        
        #endregion

        #region IFeatureInjection Properties

        private IAccount _account;
        public IAccount AccountInstance
        {
            get
            {
                
                lock (_accountLock)
                {
                    // The first read builds the account from the dispatcher, client factory, two
                    // serialiser wrappers, the culture's territory, the sign-in manager and the
                    // device identifiers. The last two are cast with as, so an object of another
                    // type is passed as null. Later reads return the same object.
                    return _account ?? (_account = PhoneAccounts.PhoneAccount.Create(Dispatcher, MusicApiFactory, new FeatureSerialiser(Serialiser),
                                                                                                  Kernel_SignInManager.Get(0) as IClientAccountProxy,
                                                                                 Kernel_ApplicationCulture.Get(0).Territory,
                                                                                Kernel_DeviceIdentifiers.Get(0) as IDevice,
                                                                                new UserSubscriptionsOfflineCache(new FeatureSerialiser(Serialiser))));
                }
                
            }
        }

        public IFavouriteStorageProvider FavouriteStorageProvider
        {
            get { return Kernel_FavouriteStorageProvider.Get(0); }
        }

        #endregion

        #region IFeatureInjection Methods

        public IFavouriteArtistsCache CreateFavouriteArtistsCache()
        {
            // Created on first request and shared by all instances from then on.
            if (_favouriteArtistsCache == null)
            {
                _favouriteArtistsCache = new FavouriteArtistsCache(MusicApiFactory.Create(), new Nokia.Media.AudioAgent.Core.Models.CommonFeatures.FeatureDispatcher(Dispatcher), FavouriteStorageProvider);
            }
            return _favouriteArtistsCache;
        }

        public IFavouriteUpdater CreateFavouriteUpdater()
        {
            // Builds through CreateFavouriteArtistsCache so the updater and other callers see the
            // same cache.
            return _favouriteUpdater ?? (_favouriteUpdater = new FavouriteUpdater(CreateFavouriteArtistsCache(), Dispatcher, FavouriteAlerter));
        }

        public ILyrics CreateLyrics()
        {
            // A new model per call; serialisation is enabled after construction with its own
            // serialiser wrapper.
            var lyricsModel = new LyricsModel(MusicApiFactory.Create(), new Nokia.Media.AudioAgent.Core.Models.CommonFeatures.FeatureDispatcher(Dispatcher), PlayPosition, null);
            lyricsModel.EnableSerialisation(new FeatureSerialiser(Serialiser));
            return lyricsModel;
        }

        public IMusicScanner CreateMusicScanner()
        {
            return new Music.Features.MusicScanner.MusicScanner(MusicApiFactory.Create(), new MusicLibraryIterator());
        }

        public INotificationInbox CreateNotificationInbox()
        {
            return new NotificationInbox(MusicApiFactory.Create(), AccountInstance, Dispatcher);
        }

        public IUserHistoryBatcher CreateUserHistoryBatcher()
        {
            // Cached on first call; the same batcher is handed to the analytics object.
            return _userHistoryBatcher ?? (_userHistoryBatcher = new UserHistoryBatcher(MusicApiFactory.Create(), new FeatureSerialiser(Serialiser)));
        }

        public IUpdateEngine CreateUpdateEngine()
        {
            return new UpdateEngine(new Nokia.Media.AudioAgent.Core.Models.CommonFeatures.FeatureDispatcher(Dispatcher), MusicApiFactory.Create());
        }

        public UserHistory.IUserHistoryAnalytics CreateUserAnalytics()
        {
            // Pulls in AccountInstance and the shared batcher, so calling this first also creates
            // both; the network information adapter is new for this analytics object.
            return _userHistoryAnalytics ?? (_userHistoryAnalytics = new UserHistory.UserHistoryAnalytics(Kernel_DeviceIdentifiers.Get(0) as IDevice,
                                                                         Kernel_AnalyticsSettings.Get(0),
                                                                         UserEventClientType.WindowsPhone8,
                                                                         AccountInstance,
                                                                         new CommonDeviceNetworkInformation(),
                                                                         CreateUserHistoryBatcher(),
                                                                        Kernel_VersionModel.Get(0).Version));
        }
        #endregion
    }

    /// <summary>
    /// Forward-only cursor over the device media library, used by the music scanner.
    /// </summary>
    internal sealed class MusicLibraryIterator : Nokia.Music.Features.MusicScanner.IMusicLibraryIterator
    {
        /// <summary>
        /// Filled once in the constructor, so songs added to the library later are not seen until a
        /// new iterator is made.
        /// </summary>
        private readonly IReadOnlyList<Microsoft.Xna.Framework.Media.Song> _songList;
        private int _index;

        public MusicLibraryIterator()
        {
            // The library is disposed as soon as the filtered list is copied, so only the Song
            // objects in that list are kept.
            using (var library = new Microsoft.Xna.Framework.Media.MediaLibrary())
            {
                _songList = new System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.Xna.Framework.Media.Song>(
                    library.Songs.Where(s => !string.IsNullOrEmpty(s.Name)).ToList()
                );
            }

            _index = 0;
        }

        public bool HasNext
        {
            get { return _index < _songList.Count; }
        }

        /// <summary>
        /// Maps the current song to a Product with its name, genre, album and artist names and play
        /// count, with Duration fixed at 0, then advances. With 3 songs, calls return songs 0, 1
        /// and 2, and a fourth call returns null because HasNext is false at index 3.
        /// </summary>
        public Product GetNextSong()
        {
            if (HasNext)
            {
                var song = _songList[_index];

                var product = new Product
                    {
                        Name = song.Name,
                        Genres = new[] { new Genre { Name = song.Genre.Name } },
                        TakenFrom = new Product { Name = song.Album.Name },
                        Performers = new[] { new Nokia.Music.Types.Artist { Name = song.Artist.Name } },
                        Duration = 0,
                        PlayCount = song.PlayCount,
                    };

                _index++;
                
                return product;
            }

            return null;
        }

        public void Reset()
        {
            // Rewinds over the same snapshot without reloading the library.
            _index = 0;
        }
    }
}

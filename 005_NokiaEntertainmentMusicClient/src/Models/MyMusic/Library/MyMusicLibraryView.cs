/*
 * Presents the music library as eight observable collections, all reading from one shared data
 * context: albums by name, by artist and by genre, songs, and a group collection for each of
 * these. The collections are created only when the base class runs initialisation, which also
 * subscribes to the population status's lock events, so the properties are null before then. When
 * population releases its lock after changing data, every collection is repopulated in a single
 * dispatched callback. Songs are looked up by id through the data context or by path through the
 * song collection, and albums are activated in the collection that matches their runtime type.
 */
using System;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Comparison;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Library
{
    internal sealed class MyMusicLibraryView : InitialisableLockBase, IMyMusicLibraryView
    {
        public ObservableAlbumCollection<MyMusicAlbumByName, MyMusicComparerByAlbum> AlbumsByName { get; private set; }

        public ObservableAlbumCollection<MyMusicAlbumByArtist, MyMusicComparerByArtist> AlbumsByArtist { get; private set; }

        public ObservableAlbumCollection<MyMusicAlbumByGenre, MyMusicComparerByGenre> AlbumsByGenre { get; private set; }

        public ObservableSongCollection Songs { get; private set; }

        public ObservableGroupCollection<MyMusicAlbumByNameGroup> AlbumGroupsByName { get; private set; }

        public ObservableGroupCollection<MyMusicAlbumByArtistGroup> AlbumGroupsByArtist { get; private set; }

        public ObservableGroupCollection<MyMusicAlbumByGenreGroup> AlbumGroupsByGenre { get; private set; }

        public ObservableGroupCollection<MyMusicSongGroup> SongGroups { get; private set; }

        public MyMusicLibraryView(
            IDispatcher dispatch,
            IMyMusicDataContext myMusicDataContext,
            IMyMusicPopulationStatus myMusicPopulationStatus)
            : base(dispatch)
        {
            if (myMusicDataContext == null)
            {
                throw new ArgumentNullException("myMusicDataContext");
            }

            this._myMusicDataContext = myMusicDataContext;

            if (myMusicPopulationStatus == null)
            {
                throw new ArgumentNullException("myMusicPopulationStatus");
            }

            this._myMusicPopulationStatus = myMusicPopulationStatus;
        }

        /// <summary>
        /// This reads directly from the data context and does not touch the collections, so it
        /// works even before initialisation. ConfigureAwait(false) lets the continuation run off
        /// the caller's context.
        /// </summary>
        public async Task<MyMusicSong> GetSongFromIdAsync(long id)
        {
            return await this._myMusicDataContext.ReadSongByIdAsync(id).ConfigureAwait(false);
        }

        /// <summary>
        /// Songs is null until InitialiseCore has run, so this call depends on initialisation
        /// having finished.
        /// </summary>
        public Task<MyMusicSong> GetSongFromPathAsync(string path)
        {
            return this.Songs.GetSongFromPathAsync(path);
        }

        public async Task ActivateAlbum(MyMusicAlbumBase album)
        {
            if (album == null)
            {
                throw new ArgumentNullException("album");
            }

            // The checks run in the order name, artist, genre, and each uses "as". A subclass of
            // one of these types therefore goes to the first collection whose type it matches.
            var albumByName = album as MyMusicAlbumByName;
            if (albumByName != null)
            {
                await AlbumsByName.Activate(albumByName);
                return;
            }

            var albumByArtist = album as MyMusicAlbumByArtist;
            if (albumByArtist != null)
            {
                await AlbumsByArtist.Activate(albumByArtist);
                return;
            }

            var albumByGenre = album as MyMusicAlbumByGenre;
            if (albumByGenre != null)
            {
                await AlbumsByGenre.Activate(albumByGenre);
                return;
            }

            // Reached by any MyMusicAlbumBase whose runtime type is none of the three checked
            // types.
            throw new InvalidOperationException("Unknown album type");
        }

        private readonly IMyMusicDataContext _myMusicDataContext;

        private readonly IMyMusicPopulationStatus _myMusicPopulationStatus;

        /// <summary>
        /// Every collection gets the same data context through an object initialiser, and the
        /// comparer type argument decides each album collection's ordering.
        /// </summary>
        private void ConstructContainers()
        {
            AlbumsByArtist = new ObservableAlbumCollection<MyMusicAlbumByArtist, MyMusicComparerByArtist> {MyMusicDataContext = _myMusicDataContext};
            AlbumsByName = new ObservableAlbumCollection<MyMusicAlbumByName, MyMusicComparerByAlbum> {MyMusicDataContext = _myMusicDataContext};
            Songs = new ObservableSongCollection {MyMusicDataContext = _myMusicDataContext};
            AlbumsByGenre = new ObservableAlbumCollection<MyMusicAlbumByGenre, MyMusicComparerByGenre> {MyMusicDataContext = _myMusicDataContext};
            AlbumGroupsByArtist = new ObservableGroupCollection<MyMusicAlbumByArtistGroup> {MyMusicDataContext = _myMusicDataContext};
            AlbumGroupsByName = new ObservableGroupCollection<MyMusicAlbumByNameGroup> {MyMusicDataContext = _myMusicDataContext};
            SongGroups = new ObservableGroupCollection<MyMusicSongGroup> {MyMusicDataContext = _myMusicDataContext};
            AlbumGroupsByGenre = new ObservableGroupCollection<MyMusicAlbumByGenreGroup> {MyMusicDataContext = _myMusicDataContext};
        }
        
        private void RePopulateAllContainers()
        {
            // All eight repopulations go to the dispatcher as one callback, so they run together
            // in the listed order instead of as separate queued items.
            Dispatch.ToUiLazy(
                () =>
                    {
                        AlbumsByName.RePopulate();
                        AlbumsByArtist.RePopulate();
                        Songs.RePopulate();
                        AlbumsByGenre.RePopulate();
                        AlbumGroupsByName.RePopulate();
                        AlbumGroupsByArtist.RePopulate();
                        SongGroups.RePopulate();
                        AlbumGroupsByGenre.RePopulate();
                    });
        }

        private void OnPopulationLockChanged(object sender, MyMusicPopulationLockArgs e)
        {
            // Reloads happen only when IsLocked is false and WasChanged is true. A lock event, or
            // an unlock with no changes, returns without doing any work.
            if (e.IsLocked)
            {
                return;
            }

            if (!e.WasChanged)
            {
                return;
            }

            RePopulateAllContainers();
        }

        /// <summary>
        /// The collections are constructed before the handler is subscribed because the handler
        /// repopulates them and would otherwise find them null. The method returns an already
        /// completed true result with no asynchronous work.
        /// </summary>
        protected override Task<bool> InitialiseCore()
        {
            ConstructContainers();

            _myMusicPopulationStatus.LockChanged += OnPopulationLockChanged;

            return TaskUtility.NoOperation(true);
        }
    }
}

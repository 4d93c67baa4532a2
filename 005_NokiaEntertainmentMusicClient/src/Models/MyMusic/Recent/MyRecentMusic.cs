/*
 * Keeps a UI-bound list of recently played local albums, headed by a fixed placeholder entry, in
 * step with the music database. The list is refreshed on initialisation, when library population
 * unlocks after a change, and when the player moves to a local playlist item. Each refresh reads
 * the database first, then dispatches the merge to the UI thread with that snapshot. A static
 * semaphore serialises merges.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Comparison;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Library;
using Nokia.Entertainment.Music.Client.Models.Player;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Collections;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Recent
{
    [SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
    internal sealed class MyRecentMusic : InitialisableLockBase, IMyRecentMusic
    {
        /// <summary>
        /// Database read limit, so the collection holds at most nine entries counting the
        /// placeholder.
        /// </summary>
        private const int MaxAlbums = 8;
        /// <summary>
        /// Static, so merges are serialised across every instance of this class.
        /// </summary>
        private static readonly SemaphoreSlim Semaphore = new SemaphoreSlim(1);

        private bool _hasAlbums;
        private IPlayer _player;

        public MyRecentMusic(IDispatcher dispatcher) : base(dispatcher)
        {
            RecentAlbums = new OptimisedObservableCollection<IMyMusicRecentAlbum>
            {
                //  First recent album is always the go to my music playlist.
                new GoToMyMusicPlaceHolder()
            };
        }

        /// <summary>
        /// Setter injection: the dependency must be assigned before any refresh runs.
        /// </summary>
        [Inject]
        public IMyMusicDataContext MyMusicDataContext { private get; set; }

        [Inject]
        public IMyMusicPopulationStatus MyMusicPopulationStatus
        {
            // Subscribes on assignment; there is no getter, so the source is not kept.
            set { value.LockChanged += OnPopulationLockChanged; }
        }

        [Inject]
        public IPlayer Player
        {
            private get { return _player; }
            set
            {
                _player = value;
                // Each assignment adds a handler to the newly assigned player.
                _player.PlaylistItemChanged += OnPlaylistItemChanged;
            }
        }

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        public OptimisedObservableCollection<IMyMusicRecentAlbum> RecentAlbums { get; private set; }

        public bool HasAlbums
        {
            get
            {
                return _hasAlbums;
            }
            private set
            {
                SetProperty(ref _hasAlbums, value);
            }
        }

        /// <summary>
        /// Logs the playback before asking the data context to read the album's songs.
        /// </summary>
        public async Task PopulateForPlaybackAsync(MyMusicRecentAlbum recentAlbum)
        {
            LogRecentMusicPlayback(recentAlbum);
            await MyMusicDataContext.ReadAlbumSongsAsync(recentAlbum, false);
        }

        private void LogRecentMusicPlayback(IMyMusicRecentAlbum recentAlbum)
        {
            // Produces album then artist joined by a comma, e.g. "Album,Artist".
            var recentMusicPlaybackData = string.Join(",", recentAlbum.Album, recentAlbum.Artist);
            MusicAnalytics.LogAction(AnalyticsEventType.RecentLocalPlayback, recentMusicPlaybackData, false);
        }

        private void UpdateHasAlbums()
        {
            // Greater than one rather than zero because index 0 is always the placeholder.
            HasAlbums = RecentAlbums.Count > 1;
        }

        private async void OnPlaylistItemChanged(IPlaylistItem oldPlaylistItem, IPlaylistItem playlistItem)
        {
            // Ignores changes before initialisation and changes to items that are not local
            // library items.
            if (!IsInitialised || !(playlistItem is ObservableMyMusicLocalPlaylistItem))
            {
                return;
            }
            await Update();
        }

        protected override async Task<bool> InitialiseCore()
        {
            await Update();
            return true;
        }

        private async void OnPopulationLockChanged(object sender, MyMusicPopulationLockArgs e)
        {
            // Refreshes only once population has unlocked and reported a change.
            if (e.IsLocked || !e.WasChanged)
            {
                return;
            }

            await Update();
        }

        private async Task Update()
        {
            var newRecentAlbums = await MyMusicDataContext.ReadRecentAlbumsAsync(MaxAlbums);

            //  Cannot pass the entire list on to UpdateCore method because if done so, then
            //  in case if a lot of updates are called then UpdateCore will just end up waiting
            //  for the Semaphore lock to be released. In the end it will also update, but the
            //  actual result will be based on what the data in the database is after all
            //  those N updates, but not after each corresponding query into the database.
            //  So, the easiest way to fix this is to just zone in on the Dispatch.
            Dispatch.ToUi(async () => await UpdateCore(newRecentAlbums));
        }

        /// <summary>
        /// Merges in place so bound views see minimal changes; RecentAlbums[i + 1] mirrors
        /// newRecentAlbums[i].
        /// </summary>
        private async Task UpdateCore(IList<MyMusicRecentAlbum> newRecentAlbums)
        {
            await Semaphore.WaitAsync();
            try
            {
                var count = newRecentAlbums.Count;

                // An empty result resets to just the placeholder; if only the placeholder exists,
                // the code falls through and every loop does nothing.
                if (count == 0 && RecentAlbums.Count > 1)
                {
                    RecentAlbums.Clear();
                    RecentAlbums.Insert(0, new GoToMyMusicPlaceHolder());
                    UpdateHasAlbums();
                    return;
                }

                // Trims surplus entries at position count. With [P,a1..a5] and count 3, two
                // removals give [P,a1,a2,a5], and a5 is then overwritten.
                var removeCount = RecentAlbums.Count - 1 - count;

                for (var i = 0; i < removeCount; i++)
                {
                    if (count > 0)
                    {
                        RecentAlbums.RemoveAt(count);
                    }
                }

                var comparer = new MyMusicComparerByAlbum();

                for (var index = 0; index < count; index++)
                {
                    var item = newRecentAlbums[index];

                    // Grows by inserting without comparing. With [P,a1] and three new albums, n0
                    // and n1 are inserted to give [P,n0,n1,a1]; then a1 is compared with n2 and
                    // replaced if they differ.
                    if (count > RecentAlbums.Count - 1)
                    {
                        RecentAlbums.Insert(index + 1, item);
                    }
                    else if (comparer.Compare(RecentAlbums[index + 1], newRecentAlbums[index]) != 0)
                    {
                        RecentAlbums[index + 1] = newRecentAlbums[index];
                    }
                }

                UpdateHasAlbums();
            }
            finally
            {
                // Released in finally so a failed merge cannot block later ones.
                Semaphore.Release();
            }
        }
    }
}

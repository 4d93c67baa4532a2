using System.Threading.Tasks;
using System.Windows.Input;
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Entertainment.Music.Client.Models.Player;
using Nokia.Entertainment.Music.Client.Models.MyMusic;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Recent;
using Nokia.Entertainment.Music.Client.Views.MyMusic;
using Nokia.Music.Features.Platform;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Player;
using IPlayer = Nokia.Entertainment.Music.Client.Models.Player.IPlayer;

namespace Nokia.Entertainment.Music.Client.ViewModels.MyMusic
{
    /// <summary>
    /// View model for the recently played albums panel, which can replay an album or open the full
    /// My Music view.
    /// </summary>
    internal sealed class MyRecentMusicViewModel : ViewModelBase
    {
        ///<summary>
        /// Initializes a new instance of the <see cref="MyRecentMusicViewModel" /> class.
        ///</summary>
        public MyRecentMusicViewModel(IDispatcher dispatcher)
            : base(dispatcher)
        {
            PlayAlbumCommand = new DelegateCommand<IMyMusicRecentAlbum>(OnPlayAlbumCommand);
            SeeAllMyMusicCommand = new DelegateCommand(OnSeeAllMyMusicCommand);
        }

        /// <summary>
        /// Gets or sets my recent music.
        /// </summary>
        /// <value>
        /// My recent music.
        /// </value>
        [Inject]
        public IMyRecentMusic MyRecentMusic { get; set; }

        /// <summary>
        /// Gets or sets the my music queue.
        /// </summary>
        /// <value>
        /// My music queue.
        /// </value>
        [Inject]
        public IMyMusicQueue MyMusicQueue { private get; set; }

        /// <summary>
        /// Gets or sets the player.
        /// </summary>
        /// <value>
        /// The player.
        /// </value>
        [Inject]
        public IPlayer Player { private get; set; }

        /// <summary>
        /// Gets the play album command.
        /// </summary>
        public ICommand PlayAlbumCommand { get; private set; }

        /// <summary>
        /// Gets the see all my music command.
        /// </summary>
        public ICommand SeeAllMyMusicCommand { get; private set; }

        /// <summary>
        /// Must complete before the recent albums are read, since the data is loaded
        /// asynchronously.
        /// </summary>
        public async Task LoadData()
        {
            await MyRecentMusic.InitialiseAsync();
        }

        private void OnSeeAllMyMusicCommand()
        {
            Navigation.NavigateTo<MyMusicView>();
        }

        /// <summary>
        /// The album is filled in for playback first, then queued, then handed to the player, in
        /// that order, so the queue holds its songs before playback starts. A recent album that is
        /// not a MyMusicRecentAlbum reaches PopulateForPlaybackAsync as null.
        /// </summary>
        private async void OnPlayAlbumCommand(IMyMusicRecentAlbum recentAlbum)
        {
            // NOTE: The cast is required to use the correct interface
            await MyRecentMusic.PopulateForPlaybackAsync(recentAlbum as MyMusicRecentAlbum);

            MyMusicQueue.Play(recentAlbum.Songs);

            await Player.SetPlaylistAsync(MyMusicQueue, true);
        }
    }
}

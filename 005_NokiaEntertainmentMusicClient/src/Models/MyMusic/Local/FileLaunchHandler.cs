using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.FTU;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;
using Windows.Storage;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Local
{
    /// <summary>
    /// Plays the audio files the app was opened with: they replace the My Music queue and play
    /// from the first. Opening files counts as using the app, so first-time use ends.
    /// </summary>
    internal sealed class FileLaunchHandler : IFileLaunchHandler
    {
        [Inject]
        public IMyMusicQueue MyMusicQueue { private get; set; }

        [Inject]
        public Nokia.Entertainment.Music.Client.Models.Player.IPlayer Player { private get; set; }

        [Inject]
        public IFirstTimeUse FirstTimeUse { private get; set; }

        public bool FilesQueued { get; private set; }

        public async Task QueueFilesAsync(IReadOnlyList<IStorageItem> items)
        {
            var songs = (items ?? new List<IStorageItem>())
                .OfType<StorageFile>()
                .Select(file => (IMyMusicSong)new LocalMyMusicSong(file, MyMusicMediaSource.LocalFileLaunch).ToMyMusicSong())
                .ToList();

            FilesQueued = songs.Count > 0;
            Logger.Info(this, "Opened with {0} file(s), {1} playable", items == null ? 0 : items.Count, songs.Count);
            if (!FilesQueued)
            {
                return;
            }

            FirstTimeUse.DisableIsFirstTimeUse();
            MyMusicQueue.Play(songs);
            await Player.SetPlaylistAsync(MyMusicQueue, true);
        }
    }
}

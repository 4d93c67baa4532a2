using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Library
{
    /// <summary>
    /// The library's songs (A-Z with their letter cards), read from the database as the list
    /// scrolls.
    /// </summary>
    internal sealed class ObservableSongCollection : ObservableMediaCollectionBase<MyMusicSongMinimal>
    {
        protected override Task<MyMusicSongMinimal> GetItemFromDatabaseAsync(int index)
        {
            return MyMusicDataContext.ReadMinimalSongAtAsync(index);
        }

        protected override Task<int> GetCountFromDatabaseAsync()
        {
            return MyMusicDataContext.ReadSongCountAsync();
        }

        /// <summary>
        /// The full song stored for a file, or null when the file is not in the library.
        /// </summary>
        public Task<MyMusicSong> GetSongFromPathAsync(string path)
        {
            return MyMusicDataContext.ReadSongByPathAsync(path);
        }
    }
}

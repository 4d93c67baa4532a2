using System.Collections.ObjectModel;
using SQLite;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Database
{
    /// <summary>
    /// An album the user played lately (read from the songs' LastPlayed); its songs are read
    /// when it is played.
    /// </summary>
    internal sealed class MyMusicRecentAlbum : IMyMusicRecentAlbum
    {
        private readonly ObservableCollection<IMyMusicSong> _songs = new ObservableCollection<IMyMusicSong>();

        public string Album { get; set; }

        public string Artist { get; set; }

        public string Genre { get; set; }

        [Ignore]
        public bool IsIndexCard
        {
            get { return false; }
        }

        [Ignore]
        public ObservableCollection<IMyMusicSong> Songs
        {
            get { return _songs; }
        }
    }
}

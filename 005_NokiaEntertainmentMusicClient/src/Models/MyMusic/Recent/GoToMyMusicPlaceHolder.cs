using System.Collections.ObjectModel;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Recent
{
    /// <summary>
    /// The first tile of the recent albums: it opens My Music rather than playing an album, so it
    /// has no album, artist or songs.
    /// </summary>
    internal sealed class GoToMyMusicPlaceHolder : IMyMusicRecentAlbum
    {
        private readonly ObservableCollection<IMyMusicSong> _songs = new ObservableCollection<IMyMusicSong>();

        public ObservableCollection<IMyMusicSong> Songs
        {
            get { return _songs; }
        }

        public string Album
        {
            get { return string.Empty; }
        }

        public string Artist
        {
            get { return string.Empty; }
        }

        public string Genre
        {
            get { return string.Empty; }
        }

        public bool IsIndexCard
        {
            get { return false; }
        }
    }
}

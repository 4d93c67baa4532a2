using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Comparison;
using SQLite;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Database
{
    /// <summary>
    /// An album of the local library as one of the album lists holds it (by name, artist or
    /// genre; each its own table). Songs are read on demand (SetSongs).
    /// </summary>
    internal abstract class MyMusicAlbumBase : IIndexed, IMyMusicComparable
    {
        private readonly ObservableCollection<IMyMusicSong> _songs = new ObservableCollection<IMyMusicSong>();

        [PrimaryKey, AutoIncrement]
        public int Index { get; set; }

        public string Album { get; set; }

        public string Artist { get; set; }

        public string Genre { get; set; }

        public ushort ReleaseYear { get; set; }

        public ushort SongCount { get; set; }

        public bool IsIndexCard { get; set; }

        [Ignore]
        public int ReadIndex { get; set; }

        [Ignore]
        public ObservableCollection<IMyMusicSong> Songs
        {
            get { return _songs; }
        }

        /// <summary>
        /// Replaces the album's songs with the given ones in track order and updates SongCount.
        /// </summary>
        public void SetSongs(IEnumerable<MyMusicSong> songs)
        {
            _songs.Clear();
            foreach (var song in songs.OrderBy(x => x.Index).ThenBy(x => x.Name))
            {
                _songs.Add(song);
            }

            SongCount = (ushort)_songs.Count;
        }
    }
}

using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Comparison
{
    /// <summary>
    /// Songs A-Z in letter groups: by title, then artist, album and, so that two different files
    /// never compare equal, their ids.
    /// </summary>
    internal sealed class MyMusicComparerBySong : MyMusicComparerBase, System.Collections.Generic.IComparer<MyMusicSong>
    {
        public override string GetKey(IMyMusicComparable comparable)
        {
            var song = comparable as IMyMusicSong;
            return GetKeyFromName(song != null ? song.Name : comparable.Album);
        }

        public int Compare(MyMusicSong x, MyMusicSong y)
        {
            return Compare((IMyMusicComparable)x, y);
        }

        protected override int CompareEntries(IMyMusicComparable x, IMyMusicComparable y)
        {
            var songX = x as IMyMusicSong;
            var songY = y as IMyMusicSong;
            int result = CompareText(songX != null ? songX.Name : null, songY != null ? songY.Name : null);
            if (result == 0)
            {
                result = CompareText(x.Artist, y.Artist);
            }

            if (result == 0)
            {
                result = CompareText(x.Album, y.Album);
            }

            if (result == 0 && songX != null && songY != null)
            {
                result = songX.Id.CompareTo(songY.Id);
            }

            return result;
        }
    }
}

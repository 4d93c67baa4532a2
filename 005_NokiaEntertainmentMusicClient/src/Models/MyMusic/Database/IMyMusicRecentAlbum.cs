/*
 * Adds an ObservableCollection of songs to a comparable album, so bound views see the list change.
 */
using System.Collections.ObjectModel;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Comparison;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Database
{
    internal interface IMyMusicRecentAlbum : IMyMusicComparable
    {
        ObservableCollection<IMyMusicSong> Songs { get; }
    }
}

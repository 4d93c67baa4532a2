/*
 * Gives sortable music items album, artist and genre strings on top of IIndexCard.
 */
namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Comparison
{
    public interface IMyMusicComparable : IIndexCard
    {
        string Album { get; }

        string Artist { get; }

        string Genre { get; }
    }
}

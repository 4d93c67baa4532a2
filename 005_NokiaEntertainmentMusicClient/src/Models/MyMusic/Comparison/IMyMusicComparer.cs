/*
 * Extends IComparer over IMyMusicComparable with GetKey, which returns a string key for one item.
 */
using System.Collections.Generic;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Comparison
{
    internal interface IMyMusicComparer : IComparer<IMyMusicComparable>
    {
        string GetKey(IMyMusicComparable comparable);
    }
}

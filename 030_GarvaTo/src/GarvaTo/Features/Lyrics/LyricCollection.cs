/*
 * Holds the lines of one song's lyrics in an observable list and maps a play position to the line
 * that should be shown, with range-checked lookups of line text for callers.
 */
using System.Collections.Generic;
using System.Linq;
using GarvaTo.Features.Utilities.Collections;
using Nokia.Music.Private.Types.Lyrics;

namespace GarvaTo.Features.Lyrics
{
    public sealed class LyricCollection : OptimisedObservableCollection<LyricLine>, ILyricCollection
    {
        public void ReplaceWith(IList<LyricLine> lyrics)
        {
            ReplaceWith(lyrics, int.MaxValue);
        }

        /// <summary>
        /// Returns the last line whose TimeStamp is at or before the position in milliseconds, 0 if
        /// the first line is still ahead, and -1 when empty; e.g. stamps 0, 1000, 2000 at 1500 ms
        /// give 1.
        /// </summary>
        public int LyricIndexFor(System.TimeSpan position)
        {
            for (var i = 0; i < Count; i++)
            {
                if (this[i].TimeStamp <= position.TotalMilliseconds)
                {
                    continue;
                }

                i--;

                if (i < 0)
                {
                    i = 0;
                }

                return i;
            }

            return Count - 1;
        }

        public string TryGetText(int index)
        {
            if(index < 0 || index >= Count)
            {
                return null;
            }
            return this[index].Value;
        }

        public List<string> TryGetText(int index, int count)
        {
            if (index >= 0 && index < Count && count > 0)
            {
                return this.Skip(index).Take(count).Select(x => x.Value).ToList();
            }
            return new List<string>();
        }
    }
}

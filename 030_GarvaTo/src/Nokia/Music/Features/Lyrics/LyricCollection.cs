using System;
using System.Collections.Generic;
using System.Linq;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Private.Types.Lyrics;

namespace Nokia.Music.Features.Lyrics
{
    /// <summary>
    /// The lyric lines shown for a track, in time order for synced lyrics.
    /// </summary>
    public sealed class LyricCollection : OptimisedObservableCollection<LyricLine>, ILyricCollection
    {
        public void ReplaceWith(IList<LyricLine> lyrics)
        {
            this.ReplaceWith(lyrics, int.MaxValue);
        }

        /// <summary>
        /// Gets the index of the last line whose time stamp is at or before
        /// <paramref name="position"/>; the first line before any has started, and -1 when empty.
        /// </summary>
        public int LyricIndexFor(TimeSpan position)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].TimeStamp > position.TotalMilliseconds)
                {
                    return Math.Max(i - 1, 0);
                }
            }

            return this.Count - 1;
        }

        public string TryGetText(int index)
        {
            return index >= 0 && index < this.Count ? this[index].Value : null;
        }

        public List<string> TryGetText(int index, int count)
        {
            if (index < 0 || index >= this.Count || count <= 0)
            {
                return new List<string>();
            }

            return this.Skip(index).Take(count).Select(line => line.Value).ToList();
        }
    }
}

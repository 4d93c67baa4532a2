/*
 * Observable, indexed list of lyric lines. It can be cleared or replaced wholesale, maps a
 * playback position to a line index, and returns text for one index or for a run of lines.
 * SetDispatcher takes an IDispatcher.
 */
using Nokia.Music.Private.Types.Lyrics;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Nokia.Music.Features.Lyrics
{
    public interface ILyricCollection : INotifyCollectionChanged, IEnumerable<LyricLine>
    {
        void SetDispatcher(IDispatcher dispatcher);

        int Count { get; }

        LyricLine this[int lyricIndex] { get; }

        void Clear();

        void ReplaceWith(IList<LyricLine> lyrics);

        int LyricIndexFor(System.TimeSpan position);

        string TryGetText(int index);

        List<string> TryGetText(int index, int count);
    }
}

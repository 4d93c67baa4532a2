using Nokia.Music.Private.Types.Lyrics;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace GarvaTo.Features.Lyrics
{
    /// <summary>
    /// An observable collection that supports item caching.
    /// It also supports random indexed seek by querying using
    /// NearbyLyricsFetcher.
    /// </summary>
    public interface ILyricCollection : INotifyCollectionChanged, IEnumerable<LyricLine>
    {
        /// <summary>
        /// Collection change events are raised through this dispatcher, so set it before binding
        /// the collection to a view.
        /// </summary>
        void SetDispatcher(IDispatcher dispatcher);

        /// <summary>
        /// Number of lyric lines in the collection
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets the lyric line at a particular index
        /// </summary>
        /// <param name="lyricIndex">Index of the lyric line to fetch</param>
        /// <returns>The lyric line, or null if the lyricIndex is out of range</returns>
        LyricLine this[int lyricIndex]
        {
            // Out-of-range indexes return null rather than throwing, so callers must check for
            // null.
            get;
        }

        /// <summary>
        /// Clears the lyric line collection
        /// </summary>
        void Clear();

        /// <summary>
        /// Replaces the current collection with the collection provided
        /// </summary>
        /// <param name="lyrics">Items to replace the collection with</param>
        void ReplaceWith(IList<LyricLine> lyrics);

        /// <summary>
        /// Gets the lyric line that best matches the provided position within
        /// a track
        /// </summary>
        /// <param name="position">The playback position within a track</param>
        /// <returns>The corresponding lyric line</returns>
        int LyricIndexFor(TimeSpan position);

        /// <summary>
        /// Attempts to get the lyric line at the index. If the index is out of range,
        /// empty is returned.
        /// If index is adjusted to within range, the return value should reflect the last
        /// lyric.
        /// </summary>
        /// <param name="index">The index to fetch</param>
        /// <returns>The corresponding lyric, or empty if out of range</returns>
        string TryGetText(int index);

        /// <summary>
        /// Attempts to get the lyric line at the index. If the index is out of range,
        /// empty is returned.
        /// If index is adjusted to within range, the return value should reflect the last
        /// set of lyrics count number of lyrics.
        /// </summary>
        /// <param name="index">The index to fetch</param>
        /// <param name="count">The number of lyrics to fetch</param>
        /// <returns>The corresponding lyrics, or empty if out of range</returns>
        List<string> TryGetText(int index, int count);
    }
}

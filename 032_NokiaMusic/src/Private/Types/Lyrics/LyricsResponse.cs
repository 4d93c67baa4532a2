/*
 * Turns a lyrics JSON object into full text, a snippet, a provider name and a list of time-synced
 * lines. FromJToken walks the object's properties and keeps only four known names. It builds
 * LyricLine entries from the "lrc" array sorted by timestamp, so each line's index matches its
 * playback position.
 */
using System.Diagnostics;
using System.Linq;
using Newtonsoft.Json.Linq;
using Nokia.Music.Private.Internal;
using System;
using System.Collections.Generic;

namespace Nokia.Music.Private.Types.Lyrics
{
    [DebuggerDisplay("{LineIndex}. {Value} @ {TimeStamp}")]
    public sealed class LyricLine
    {
        public LyricLine(string value, long timeStamp, int lineIndex)
        {
            // Rejects negative indexes; FromJToken always passes the sorted position, which starts
            // at 0.
            if (lineIndex < 0)
                throw new ArgumentOutOfRangeException("lineIndex", "The lineIndex should be greater than or equal to zero.");

            this.Value = value;
            this.LineIndex = lineIndex;
            this.TimeStamp = timeStamp;
        }

        public LyricLine()
        {

        }
        public string Value { get; private set; }
        public long TimeStamp { get; private set; }
        public int LineIndex { get; private set; }   
    }

    public sealed class LyricsResponse
    {
        public string FullLyrics { get; set; }

        public string Snippet { get; set; }

        public IList<LyricLine> SyncedLyrics { get; set; }

        public string LyricsProvider { get; set; }

        /// <summary>
        /// True only when no recognised property was set; an empty string in any field counts as
        /// content.
        /// </summary>
        public bool IsEmpty()
        {
            return this.FullLyrics == null
                   && this.Snippet == null
                   && this.SyncedLyrics == null
                   && this.LyricsProvider == null;
        }

        internal static LyricsResponse FromJToken(JToken item)
        {
            LyricsResponse lyricsResponse = new LyricsResponse();

            // Each child is cast to JProperty, so item must be a JSON object; properties with
            // other names are ignored.
            foreach (JProperty property in item)
            {
                if (property.Name == "snippet")
                {
                    lyricsResponse.Snippet = property.Value.ToString();
                }
                else if (property.Name == "lyrics")
                {
                    lyricsResponse.FullLyrics = property.Value.ToString();
                }
                else if (property.Name == "lrc")
                {
                    // OrderBy is stable, so lines sharing a timestamp keep their order from the
                    // response. For timestamps 5000 and 1000, the 1000 ms line becomes index 0.
                    var lyricPairs = property.Value.Select(lrc => new { Value = lrc.Value<string>("line"), TimeStamp = lrc.Value<long>("milliseconds") }).OrderBy(l => l.TimeStamp).ToList();

                    // SyncedLyrics stays null unless an "lrc" property is present; an empty array
                    // gives an empty list.
                    lyricsResponse.SyncedLyrics = new List<LyricLine>();
                    for (int i = 0; i < lyricPairs.Count; i++)
                    {
                        var lyricLine = lyricPairs[i];
                        lyricsResponse.SyncedLyrics.Add(new LyricLine(lyricLine.Value, lyricLine.TimeStamp, i));
                    }
                }
                else if (property.Name == "provider")
                {
                    lyricsResponse.LyricsProvider = property.Value.ToString();
                }
            }

            return lyricsResponse;
        }
    }
}

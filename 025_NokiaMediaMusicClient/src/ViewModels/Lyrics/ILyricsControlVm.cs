/*
 * Defines the lyric display kinds and the lyric visibility states. It also declares a view-model
 * contract that exposes the previous, current and next lines along with full and snippet lyric
 * collections. Callers drive it through update, toggle, pause, resume, hide and clear calls.
 */
using Nokia.Music.Features.Lyrics;
using Nokia.Utilities;
using Nokia.Utilities.Phone.Application;
using System.Collections.Generic;


namespace Nokia.Media.MusicClient.ViewModels.Lyrics
{
    public enum LyricDisplayType
    {
        /// <summary>
        /// None is set to -1, so the default value 0 is Searching, not None.
        /// </summary>
        None = -1,
        Searching,
        NotFound,
        Snippet,
        Hidden,
        Full,
        Synched
    }
    
    public enum LyricsVisibility { NoLyrics, ShowLyrics }
    

    public interface ILyricsControlVm
    {
        event VoidDelegate SynchedLyricsAvailable;

        /// <summary>
        /// Write-only, so the dispatcher must be supplied from outside.
        /// </summary>
        IApplicationDispatcherService ApplicationDispatcher { set; }
        bool Available { get; }
        string CurrentLine { get; }
        ILyricCollection FullLyrics { get; }
        LyricDisplayType LyricsDisplay { get; }
        LyricsVisibility LyricsVisibilityState { get; }
        IEnumerable<string> NextLines { get; }
        string PreviousLine { get; }
        ILyricCollection Snippet { get; }

        void Clear();
        void HideLyrics();
        void Pause();
        void Resume();
        /// <summary>
        /// ToggleLyrics and Update take the same track identity, an optional duration, and the
        /// current play position as a long.
        /// </summary>
        void ToggleLyrics(string artistName, string title, int? duration, string entityId, long currentPlayPosition);
        void Update(string artistName, string title, int? duration, string entityId, long currentPlayPosition);
    }
}

namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    /// <summary>
    /// Like and Unlike, and Dislike and Undislike, come in pairs, the second undoing the first.
    /// </summary>
    public enum UserHistoryActionTypes
    {
        Start, SkipPrevious, SkipNext, Stop, Complete, Like, Unlike, Dislike, Undislike,

        // Members the callers name that this enum lacked, added after the existing ones (an alias where the caller means an existing member).
        PlayRangeComplete,
        PlayBuffering,
        PlayResumed,
        PlayPaused,
        PlaySkipped = SkipNext,
        PlayComplete = Complete,
        PlayStopped = Stop,
        Love = Like,
        UnLove = Unlike
    }
}

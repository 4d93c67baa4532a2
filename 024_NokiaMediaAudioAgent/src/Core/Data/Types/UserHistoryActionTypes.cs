namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    /// <summary>
    /// Like and Unlike, and Dislike and Undislike, come in pairs, the second undoing the first.
    /// </summary>
    public enum UserHistoryActionTypes
    {
        Start, SkipPrevious, SkipNext, Stop, Complete, Like, Unlike, Dislike, Undislike
    }
}

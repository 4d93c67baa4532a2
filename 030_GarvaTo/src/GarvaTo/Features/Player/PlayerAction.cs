namespace GarvaTo.Features.Player
{
    /// <summary>
    /// Values are explicit and not in declaration order, so keep each number as it is when adding
    /// members.
    /// </summary>
    public enum PlayerAction
    {
        /// <summary>
        /// Inital state.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Music is being played back (State = Playing).
        /// </summary>
        Play = 4,
        /// <summary>
        /// User explicitly clicked Stop.
        /// </summary>
        Stop = 6,
        /// <summary>
        /// Skip track forwards into next track.
        /// </summary>
        SkipForwards = 3,
        /// <summary>
        /// Skip track back to previous track.
        /// </summary>
        SkipBackwards = 2,
        /// <summary>
        /// Track has played to it's end.
        /// </summary>
        Complete = 1,
        /// <summary>
        /// Fill in the playsesion id for analytics.
        /// </summary>
        PlaySession = 13,
        /// <summary>
        /// Like the song if it currently unliked.
        /// </summary>
        Like = 7,
        /// <summary>
        /// Unlike the song if it currently liked.
        /// </summary>
        Unlike = 8,
        /// <summary>
        /// Dislike the song if it currently not disliked.
        /// </summary>
        Dislike = 9,
        /// <summary>
        /// Undislike the song if it currently disliked.
        /// </summary>
        Undislike = 10,
    }
}

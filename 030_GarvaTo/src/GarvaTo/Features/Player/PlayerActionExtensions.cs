using Nokia.Music.Types;

namespace GarvaTo.Features.Player
{
    /// <summary>
    /// The analytics action a player action is reported as. PlayerAction's numbers are not
    /// UserEventAction's (PlayerAction.Stop is 6, UserEventAction 6 is Like), so the two are
    /// matched by meaning, never cast.
    /// </summary>
    public static class PlayerActionExtensions
    {
        /// <summary>
        /// The playback collector's actions: Play, Pause (a stop at a position), End (the track
        /// played to its end) and Skip; other actions are Unknown.
        /// </summary>
        public static UserEventAction ToPlaybackEventAction(this PlayerAction playerAction)
        {
            switch (playerAction)
            {
                case PlayerAction.Play:
                    return UserEventAction.Play;
                case PlayerAction.Stop:
                    return UserEventAction.Pause;
                case PlayerAction.Complete:
                    return UserEventAction.End;
                case PlayerAction.SkipForwards:
                case PlayerAction.SkipBackwards:
                    return UserEventAction.Skip;
                default:
                    return UserEventAction.Unknown;
            }
        }

        /// <summary>
        /// The user-history actions of UserAnalytics: PlayStarted, PlayEnded and UserSkip; other
        /// actions are Unknown.
        /// </summary>
        public static UserEventAction ToUserHistoryAction(this PlayerAction playerAction)
        {
            switch (playerAction)
            {
                case PlayerAction.Play:
                    return UserEventAction.PlayStarted;
                case PlayerAction.Stop:
                case PlayerAction.Complete:
                    return UserEventAction.PlayEnded;
                case PlayerAction.SkipForwards:
                case PlayerAction.SkipBackwards:
                    return UserEventAction.UserSkip;
                default:
                    return UserEventAction.Unknown;
            }
        }
    }
}

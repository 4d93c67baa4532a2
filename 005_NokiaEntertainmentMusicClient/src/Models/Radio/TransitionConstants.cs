/*
 * String keys for scrolling to the player, offline and gigs sections; as consts they are compiled
 * into callers.
 */
namespace Nokia.Entertainment.Music.Client.Models.Radio
{
    internal static class TransitionConstants
    {
        public const string ScrollToPlayer = "ScrollToPlayer";
        public const string ScrollToOffline = "ScrollToOffline";
        public const string ScrollToGigs = "ScrollToGigs";
    }
}

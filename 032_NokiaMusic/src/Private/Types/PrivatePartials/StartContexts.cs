/*
 * Ways the app can be started; Unknown is zero and the rest count upward from it.
 */
namespace Nokia.Music.Private.Types.PrivatePartials
{
    public enum StartContexts
    {
        Unknown = 0,
        Deeplink,
        File,
        Launch,
        PinnedTile, 
        Search
    }
}

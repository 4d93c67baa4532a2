// Stand-in for Microsoft.Xna.Framework.Media.MediaState (the foreground media player's state).
namespace Microsoft.Xna.Framework.Media
{
    public enum MediaState
    {
        Stopped,
        Playing,
        Paused
    }
}

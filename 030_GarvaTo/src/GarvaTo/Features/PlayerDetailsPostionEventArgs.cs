/*
 * Event arguments carrying a playback position, set once in the constructor and read-only
 * afterwards.
 */
namespace GarvaTo.Features
{
    using System;

    public class PlayerDetailsPostionEventArgs : EventArgs
    {
        public TimeSpan PlayPostion { get; private set; }

        public PlayerDetailsPostionEventArgs(TimeSpan playPosition)
        {
            PlayPostion = playPosition;
        }
    }
}

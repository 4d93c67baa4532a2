using System;

namespace Nokia.Music.Features
{
    /// <summary>
    /// Arguements for the play postion updated event
    /// </summary>
    public class PlayerDetailsPostionEventArgs : EventArgs
    {
        /// <summary>
        /// Set only through the constructor.
        /// </summary>
        public TimeSpan PlayPostion { get; private set; }

        public PlayerDetailsPostionEventArgs(TimeSpan playPosition)
        {
            PlayPostion = playPosition;
        }
    }
}

/*
 * Event data carrying a play position, set once in the constructor and read-only afterwards.
 */
using System;

namespace GarvaTo.Features
{
    public class PlayerDetailsPositionEventArgs : EventArgs
    {
        public TimeSpan PlayPosition { get; private set; }

        public PlayerDetailsPositionEventArgs(TimeSpan playPosition)
        {
            PlayPosition = playPosition;
        }
    }
}

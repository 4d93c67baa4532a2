/*
 * Thrown by the player wrapper's ResetPlayer after it raises the reset event.
 */
using System;

namespace Nokia.Media.AudioAgent.Core.Player
{
    public class PlayerResetRequiredException : Exception
    {
        public PlayerResetRequiredException() {}
    }
}

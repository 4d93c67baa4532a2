using System;

namespace GarvaTo.Features.Thumbs
{
    /// <summary>
    /// Reports a change of the like/dislike vote on the current track: the action taken (none
    /// when only the state is reported) and the state after it.
    /// </summary>
    public class ThumbsEventArgs : EventArgs
    {
        public ThumbsEventArgs(ThumbAction? action, ThumbState state)
        {
            Action = action;
            State = state;
        }

        public ThumbAction? Action { get; private set; }

        public ThumbState State { get; private set; }
    }
}

/*
 * Abstracts a playable animation so callers can begin, stop, pause, resume or seek it, read its
 * clock state and time, and hear when it completes.
 */
using System;
using System.Windows.Media.Animation;

namespace Microsoft.Phone.Controls.NoA
{
    public interface ITransition
    {
        event EventHandler Completed;

        ClockState GetCurrentState();
        TimeSpan GetCurrentTime();

        void Pause();
        void Resume();

        void Seek(TimeSpan offset);
        void SeekAlignedToLastTick(TimeSpan offset);
        void SkipToFill();

        void Begin();
        void Stop();
    }
} 

/*
 * Holds one motion reading: the detected user activity, a confidence value and its update time.
 */
using System;
using Nokia.Music.Types;

namespace Nokia.Music.Features.MotionMonitor
{
    public sealed class MotionReading
    {
        public UserEventActivity UserEventActivity { get; set; }

        public int Confidence { get; set; }

        public DateTime UpdateTime { get; set; }
    }
}

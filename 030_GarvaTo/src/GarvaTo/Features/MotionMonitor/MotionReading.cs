/*
 * Plain data holder for one motion reading: the activity, its confidence and the update time.
 */
using System;
using Nokia.Music.Types;

namespace GarvaTo.Features.MotionMonitor
{
    public sealed class MotionReading  
    {
        public UserEventActivity UserEventActivity { get; set; }

        public int Confidence { get; set; }

        public DateTime UpdateTime { get; set; }
    }
}

/*
 * Times an operation from StartTiming to EndTiming, or marks it interrupted; EndTiming optionally
 * takes a function that adjusts the UserEvent.
 */
using System;
using Nokia.Music.Types;

namespace GarvaTo.Features.Analytics.Collectors.Timers
{
    public interface ITimingAnalyticsCollector
    {
        void StartTiming();

        void EndTiming(Func<UserEvent, UserEvent> adjustUserEventDataFunc = null);

        void TimingInterrupted();
    }
}

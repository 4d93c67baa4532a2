/*
 * Begin returns a new context whose Dispose does nothing, so using-blocks around it time nothing.
 */
using System;

namespace Nokia.Entertainment.Music.Client
{
    public sealed class MethodTimerContext : IDisposable
    {
        public void Dispose()
        {
        }

        public static MethodTimerContext Begin()
        {
            return new MethodTimerContext();
        }
    }
}

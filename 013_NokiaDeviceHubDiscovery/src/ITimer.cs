/*
 * Contract for a delayed callback: Start schedules callback(userState) after expireAfter, Stop
 * cancels it, and IsRunning reports a pending countdown.
 */
using System;

namespace Nokia.DeviceHub.Discovery
{
    public interface ITimer
    {
        bool IsRunning { get; }

        bool Start(Action<Object> callback, int expireAfter, Object userState = null);

        void Stop();
    }
}

using System;

namespace GarvaTo.Features
{
    /// <summary>
    /// Disposable timer started with a maximum duration, an interval and a callback; it can stop,
    /// resume and raise TimedOut.
    /// </summary>
    public interface IPoleTimer : IDisposable
    {
        event EventHandler TimedOut;
        void Start(TimeSpan maxDuration, TimeSpan interval, Action callback);
        void Stop();
        void Resume();
    }
}

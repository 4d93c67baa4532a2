/*
 * Waits until a quiet period has passed since the last Receive call. Set fixes the period and the
 * poll interval, and Wait checks the elapsed time once per interval until the period is reached.
 */
using System;
using System.Threading.Tasks;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Features.Utilities.Timers
{
    public sealed class CooldownTimer : ICooldownTimer
    {
        private DateTime _lastReceiveTime;
        private TimeSpan _cooldownPeriod;
        private TimeSpan _cooldownWait;
        private bool _set;

        public CooldownTimer()
        {
        }

        public CooldownTimer(TimeSpan period, TimeSpan wait)
        {
            Set(period, wait);
        }

        /// <summary>
        /// Only the first call takes effect, and the two-argument constructor counts as that first
        /// call.
        /// </summary>
        public void Set(TimeSpan cooldownPeriod, TimeSpan cooldownWait)
        {
            if (_set)
            {
                return;
            }

            _cooldownPeriod = cooldownPeriod;
            _cooldownWait = cooldownWait;
            _set = true;
        }

        public void Receive()
        {
            _lastReceiveTime = DateTime.UtcNow;
        }

        public async Task Wait()
        {
            // If Receive was never called the last time is DateTime.MinValue, and if Set was never
            // called the period is zero; either way Wait returns at once. With a period of 2s and
            // a wait of 0.5s, a Wait started 0.5s after Receive returns between 2.0s and 2.5s
            // after it.
            var sinceLastRecieve = DateTime.UtcNow - _lastReceiveTime;
            while (sinceLastRecieve < _cooldownPeriod)
            {
                await Task.Delay(_cooldownWait);
                sinceLastRecieve = DateTime.UtcNow - _lastReceiveTime;
            }

            Logger.Debug(this, "Last event received at {0:o} ({1:0.##}s ago)", _lastReceiveTime, sinceLastRecieve.TotalSeconds);
        }
    }
}

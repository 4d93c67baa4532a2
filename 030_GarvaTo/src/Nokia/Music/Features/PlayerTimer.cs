/*
 * Asks the player to refresh its play position every 500 milliseconds, using a timed event built
 * on the dispatcher. Start arms the timer on the first call only; later calls do nothing.
 */
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Utilities.Timers;
using System;

namespace Nokia.Music.Features
{
    public class PlayerTimer : IPlayerTimer
    {
        // Refresh period in milliseconds
        private const int TimerRefreshPeriod = 500;

        private ITimedEvent _timer;
        private IPlayer _player;
        private object _lock = new object();

        /// <summary>
        /// Set once under _lock and never cleared, so each instance starts its timer at most once.
        /// </summary>
        private bool _started;

        /// <summary>
        /// Constructor for Player Timer.
        /// </summary>
        /// <param name="player"></param>
        public PlayerTimer(IPlayer player, IDispatcher dispatcher)
        {
            _player = player;
            _timer = new TimedEvent(dispatcher);
        }

        /// <summary>
        /// Starts the Timer
        /// </summary>
        public void Start()
        {
            // The lock around the check and set of _started means that when several threads call
            // Start together, only one of them arms the timer.
            lock (_lock)
            {
                if (!_started)
                {
                    _started = true;
                    _timer.Start(TimeSpan.FromMilliseconds(TimerRefreshPeriod),
                        () =>
                        {
                            _player.UpdatePlayPositionAsync();
                        },
                        true);
                }
            }
        }

    }
}

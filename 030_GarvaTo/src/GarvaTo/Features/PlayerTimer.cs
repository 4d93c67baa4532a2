/*
 * Drives periodic refreshes of a player's play position and levels, ticking every 500 milliseconds
 * through a timed event on the given dispatcher. Start and Stop each refresh once immediately. A
 * lock around the started flag ensures that repeated Start calls run only one timer, and that Stop
 * stops it once.
 */
using GarvaTo.Features.Player;
using GarvaTo.Features.Utilities.Timers;
using System;
using System.Diagnostics.CodeAnalysis;

namespace GarvaTo.Features
{
    /// <summary>
    /// Class to act as Timer for updating PlayPosition of Player
    /// </summary>
    public class PlayerTimer : IPlayerTimer
    {
        private const int TimerRefreshPeriod = 500;

        private ITimedEvent _timer;
        private IPlayer _player;
        private bool _started = false;

        [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance",
             Justification = "Currently cannot globally ignore this warning via the ruleset. See http://www.red-gate.com/supportcenter/Content/Send-Support-Bundle/User_Guides/msbuild_tasks_sending_support_bundle#CustomRules")]
        public bool UpdatingLevels { get; set; }
        private object _lock = new Object();

        public PlayerTimer(IPlayer player, IDispatcher dispatcher)
        {
            _player = player;
            _timer = new TimedEvent(dispatcher);
        }

        public void Start()
        {
            // Start sets this back to true, and each tick reads it afresh, so clearing it later
            // stops level refreshes while position refreshes continue.
            UpdatingLevels = true;
            _player.UpdatePlayPositionAsync();
            _player.UpdateLevelAsync();

            lock (_lock)
            {
                // A second Start while already running still refreshes at once but does not create
                // another timer.
                if (!_started)
                {
                    _started = true;
                    _timer.Start(TimeSpan.FromMilliseconds(TimerRefreshPeriod), () =>
                    {
                        _player.UpdatePlayPositionAsync();
                        if (UpdatingLevels)
                        {
                            _player.UpdateLevelAsync();
                        }
                    }, true);
                }
            }
        }

        public void Stop()
        {
            // The final refresh runs before the timer stops, so the shown position and levels
            // match the moment of stopping.
            _player.UpdatePlayPositionAsync();
            _player.UpdateLevelAsync();

            lock (_lock)
            {
                if (_started)
                {
                    _started = false;
                    _timer.Stop();
                }
            }
        }
    }
}

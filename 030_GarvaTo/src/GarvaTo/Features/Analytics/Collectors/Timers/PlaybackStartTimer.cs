/*
 * Times how long playback takes to start, from StartTiming until the player first reports the
 * Playing state. The player event handler ends the timing through the base class. The sent event
 * also carries the current audio quality. Every completed timing is captured.
 */
using System;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Player;
using Nokia.Music.Private.Analytics;
using Nokia.Music.Types;

namespace GarvaTo.Features.Analytics.Collectors.Timers
{
    public class PlaybackStartTimer : TimingAnalyticsCollectorBase
    {
        private readonly IPlayer _player;
        
        public PlaybackStartTimer(
            IAnalyticsEngine engine,
            IClock clock,
            UserEventTarget target,
            IPlayer player,
            IDeviceDetails deviceDetails) : base(engine, clock, target, deviceDetails)
        {
            _player = player;
        }

        /// <summary>
        /// Does nothing once a timing has completed, unless TimingInterrupted has reset it first.
        /// </summary>
        public override void StartTiming()
        {
            if (!IsComplete)
            {
                // Removing before adding keeps exactly one handler attached when StartTiming is
                // called repeatedly.
                _player.PlayerStateChanged -= this.OnPlayerStateChanged;
                _player.PlayerStateChanged += this.OnPlayerStateChanged;
                base.StartTiming();
            }
        }

        private void OnPlayerStateChanged(PlayerState playerState)
        {
            if (playerState == PlayerState.Playing)
            {
                // Unsubscribes on the first Playing state, so later Playing changes do not end
                // another timing.
                _player.PlayerStateChanged -= this.OnPlayerStateChanged;
                EndTiming();
            }
        }

        protected override UserEvent BuildUserEvent(TimeSpan elapsedTime)
        {
            var userEvent = base.BuildUserEvent(elapsedTime);
            // Quality is read when the event is built, and only if player details exist at that
            // moment.
            if (_player.PlayerDetails != null)
            {
                userEvent.AudioQuality = _player.PlayerDetails.Quality;                
            }
            return userEvent;
        }

        protected override bool CaptureThis()
        {
            return true;
        }
    }
}

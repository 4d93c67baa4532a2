/*
 * Measures the time from StartTiming until the player first reports the Playing state; the base
 * class keeps the clock, completion flag and reporting, and this class only decides when timing
 * ends.
 */
using Nokia.Music.Private.Analytics;
using Nokia.Music.Types;

using IPlayer = Nokia.Music.Features.Player.IPlayer;
using IDeviceDetails = Nokia.Music.Features.ClientSpecific.IDeviceDetails;
using PlayerState = Nokia.Music.Features.Player.PlayerState;

namespace Nokia.Music.Features.Analytics.Collectors.Timers
{
    public class PlaybackStartTimer : TimingAnalyticsCollectorBase
    {
        private readonly IPlayer _player;
        
        public PlaybackStartTimer(IAnalyticsEngine engine, IClock clock, UserEventTarget target, IPlayer player, IMusicClient musicClient, IDeviceDetails deviceDetails) 
            : base(engine, clock, target, musicClient, deviceDetails)
        {
            this._player = player;
        }
     
        public override void StartTiming()
        {
            if (!IsComplete)
            {
                // Removing before adding leaves at most one subscription even if StartTiming is
                // called again before playback starts.
                _player.PlayerStateChanged -= this.OnPlayerStateChanged;
                _player.PlayerStateChanged += this.OnPlayerStateChanged;
                base.StartTiming();
            }
        }

        private void OnPlayerStateChanged(PlayerState playerState)
        {
            if (playerState == PlayerState.Playing)
            {
                // Unsubscribing first means later Playing changes cannot end this timing a second
                // time.
                _player.PlayerStateChanged -= this.OnPlayerStateChanged;
                EndTiming();
            }
        }
    }
}

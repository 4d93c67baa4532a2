/*
 * Keeps its playback count in a persisted setting and, when that count reaches the threshold,
 * marks the shared prompt setting and shows the feedback dialog straight away. It subscribes to
 * NewMixPlaybackStarted only while the prompt has not yet been recorded. It drops that
 * subscription either when it prompts itself or when it finds that another trigger already has.
 */
using System.Threading.Tasks;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Player;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Features.NPS
{
    /// <summary>
    /// Counts new mix playbacks and, on the fourth, shows the feedback prompt.
    /// </summary>
    public class NpsDelightsOnlinePlaybackListener : BaseNpsDelights, IInitialisable
    {
        /// <summary>
        /// Tracked through NPSDelightsOnlinePlayCount, which persists across sessions; the count
        /// moving from 3 to 4 is what fires the prompt.
        /// </summary>
        private const int OnlinePlaybackThreshold = 4;
        private const int NumSecondsBeforeDisplay = 2;

        private IPlayer _player;
        private IApplicationSettings _applicationSettings;
        private INetPromoterScoreService _nps;

        public NpsDelightsOnlinePlaybackListener(IMessageBoxDisplayer messageBoxDisplayer, IPlayer player, IApplicationSettings applicationSettings, INpsLauncher npsLauncher, INetPromoterScoreService nps)
            : base(messageBoxDisplayer, applicationSettings, npsLauncher, nps)
        {
            _player = player;
            _applicationSettings = applicationSettings;
            _nps = nps;
        }

        public bool IsInitialised { get; private set; }

        public Task<bool> InitialiseAsync()
        {
            Logger.Debug(this, "NPS delights playback listener initialising");

            if (NeedToListenToNPSPrompt())
            {
                Logger.Debug(this, "NPS delights playback listener mode");

                _player.NewMixPlaybackStarted += OnNewMixPlayed;

                // If a rating arrives by any route, the base handler marks the prompt as done, and
                // this listener's playback handler then detaches on its next call.
                _nps.NpsSent += OnNpsSent;
            }

            IsInitialised = true;
            return Task.FromResult(true);
        }

        private void OnPlayPositionChanged(object sender, PlayerDetailsPositionEventArgs playerDetailsPostionEventArgs)
        {
            if (((int)playerDetailsPostionEventArgs.PlayPosition.TotalSeconds) == NumSecondsBeforeDisplay && _player.PlayerState == PlayerState.Playing)
            {
                ShowNpsMessageBox();
            }
        }

        private void OnNewMixPlayed()
        {
            if (CheckIfNPSPromptNotSetByOtherTriggers())
            {
                // Capped at the threshold, so a count left at 4 by an earlier session still
                // matches the check below on the next playback.
                if (_applicationSettings.NPSDelightsOnlinePlayCount < OnlinePlaybackThreshold)
                {
                    _applicationSettings.NPSDelightsOnlinePlayCount++;
                }

                // Here the prompt is marked as shown and then displayed.
                if (_applicationSettings.NPSDelightsOnlinePlayCount == OnlinePlaybackThreshold)
                {
                    _applicationSettings.NPSDelightsHasBeenShownPrompt = true;
                    // Unsubscribed before the dialog opens, so a further playback cannot re-enter
                    // this path.
                    StopListening();
                    Logger.Debug(this, "Show NPS delight prompt");
                    ShowNpsMessageBox();
                }
            }
            else
            {
                // Another trigger has already prompted, so this listener detaches without
                // counting.
                StopListening();
            }
        }

        private void StopListening()
        {
            _player.NewMixPlaybackStarted -= OnNewMixPlayed;
        }
    }
}

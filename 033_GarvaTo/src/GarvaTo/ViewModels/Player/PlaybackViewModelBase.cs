/*
 * Provides the shared playback controls for player screens: play, pause and skip commands, plus
 * bindable flags for whether skipping is enabled and whether skip-back is shown. A player-state
 * handler is attached on resume and detached on pause, so the two hooks must be called in pairs.
 * Skip forward clears the enabled flag before skipping, and the state handler sets it again on the
 * next state change. Skip-back visibility comes from an on-demand permission that this class fixes
 * to false.
 */
using System.Threading.Tasks;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Commands;
using GarvaTo.Features.Cloud;
using GarvaTo.Features.Player;
using GarvaTo.Features.Playables;
using GarvaTo.Features.UserHistory;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Strings;

namespace GarvaTo.ViewModels.Player
{
    public class PlaybackViewModelBase : BaseViewModel
    {
        private ISkipLimitModel _skipLimitModel;
        private IOnDemandConfiguration _onDemandConfiguration;
        private bool _isSkipEnabled;
        private bool _shouldShowSkipback;

        /// <summary>
        /// Sets the skip flag again for Preparing, Playing, Paused or Stopped; any other state
        /// leaves it as it is.
        /// </summary>
        private void PlayerModelOnPlayerStateChanged(PlayerState playerState)
        {
            if (playerState == PlayerState.Preparing)
            {
                IsSkipEnabled = true;
            }

            if (playerState == PlayerState.Playing)
            {
                IsSkipEnabled = true;
            }

            if (playerState == PlayerState.Paused)
            {
                IsSkipEnabled = true;
            }

            if (playerState == PlayerState.Stopped)
            {
                IsSkipEnabled = true;
            }
        }

        public PlaybackViewModelBase(ISkipLimitModel skipLimitModel, IOnDemandConfiguration onDemandConfiguration)
        {
            _skipLimitModel = skipLimitModel;
            _onDemandConfiguration = onDemandConfiguration;
        }

        protected bool IsUnlimitedOnDemandAllowed
        {
            // Always false, so ShouldShowSkipback is always set to false.
            get { return false; }
        }

        public override Task ResumeHookAsync(bool suppressNavigation = false)
        {
            // Attached here and removed in PauseHook, so repeated resume/pause cycles never leave
            // more than one handler attached.
            PlayerModel.PlayerStateChanged += PlayerModelOnPlayerStateChanged;
            UpdateShouldShowSkipback();
            return base.ResumeHookAsync(suppressNavigation);
        }

        public override void PauseHook()
        {
            PlayerModel.PlayerStateChanged -= PlayerModelOnPlayerStateChanged;
            base.PauseHook();
        }

        public IAsyncMusicCommand SkipBackwardCommand
        {
            get
            {
                // Each read of the property builds a new command instance; nothing is cached.
                return new PremiumAsyncCommand(async () =>
                {
                    // Skipping back happens only when the player details allow it; otherwise the
                    // command does nothing.
                    if (PlayerDetails.IsSkipbackEnabled)
                    {
                        await PlayerModel.SkipBackward();
                    }
                });
            }
        }

        public IAsyncMusicCommand SkipForwardCommand
        {
            get
            {
                return new PremiumAsyncCommand(async () =>
                {
                    // When forward skipping is restricted, no skip happens in either case; the
                    // debug line is written only when the skip limit model still reports skips
                    // remaining.
                    if (PlayerDetails.IsSkipforwardRestricted)
                    {
                        if (_skipLimitModel.HasSkipsRemaining)
                        {
                            Logger.Debug(this, "Ignoring skip. Skip is restricted. Is advert? {0}", PlayerDetails.Advert != null);
                            return;
                        }
                    }
                    else
                    {
                        // Cleared before awaiting the skip, which blocks repeated taps until the
                        // player reports a new state and the handler sets it again.
                        IsSkipEnabled = false;
                        await PlayerModel.SkipForward();
                    }
                });
            }
        }

        public bool IsSkipEnabled
        {
            get { return _isSkipEnabled; }
            // SetProperty raises a change notification only when the value actually changes.
            set { SetProperty(ref _isSkipEnabled, value); }
        }


        public bool ShouldShowSkipback
        {
            get { return _shouldShowSkipback; }
            set { SetProperty(ref _shouldShowSkipback, value); }
        }

        public IMusicCommand PauseCommand
        {
            get
            {
                return new Command(async () =>
                {
                    Logger.Info(this, "Pause command invoked");
                    await PlayerModel.Pause();
                });
            }
        }

        public IMusicCommand PlayCommand
        {
            get
            {
                return new Command(async () =>
                {
                    Logger.Info(this, "Play command invoked");
                    await PlayerModel.Play();
                });
            }
        }

        /// <summary>
        /// Called on every resume so the bound flag reflects the current permission.
        /// </summary>
        public void UpdateShouldShowSkipback()
        {
            ShouldShowSkipback = IsUnlimitedOnDemandAllowed;
        }
    }
}

/*
 * Shows a compact player that the messenger can close from elsewhere in the app, and runs a
 * playback-position timer only while the view is active. The constructor subscribes to close
 * requests, and the resume and pause hooks start and stop the timer after the base class has
 * attached or detached its player-state handler.
 */
using System.Threading.Tasks;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Commands;
using GarvaTo.Features.Cloud;
using GarvaTo.Features.Player;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Features.Utilities.Timers;

namespace GarvaTo.ViewModels.Player
{
    public class MiniPlayerViewModel : PlaybackViewModelBase
    {
        /// <summary>
        /// Holding the subscription token keeps the close-request subscription alive for the life
        /// of this view model.
        /// </summary>
        private readonly MvxSubscriptionToken _token;
        private readonly IMvxMessenger _messenger;
        private readonly IPlayerTimer _playPositionTimer;

        public MiniPlayerViewModel(IMvxMessenger messenger, ISkipLimitModel skipLimitModel, IPlayerTimer playPositionTimer, IOnDemandConfiguration onDemandConfiguration)
            : base(skipLimitModel, onDemandConfiguration)
        {
            _playPositionTimer = playPositionTimer;
            _messenger = messenger;
            _token = _messenger.Subscribe<CloseMiniPlayerMessage>(OnMiniPlayerCloseRequested);
            Logger.Debug(this, "Subscribed to CloseMiniPlayer Message - {0}", _token.Id.ToString());
        }

        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            await base.ResumeHookAsync(suppressNavigation);
            // The timer starts only after the base resume completes, so it never runs before the
            // skip state and player handler are set up.
            _playPositionTimer.Start();
        }

        public override void PauseHook()
        {
            base.PauseHook();
            _playPositionTimer.Stop();
        }

        private void OnMiniPlayerCloseRequested(CloseMiniPlayerMessage message)
        {
            // Any close-request message closes this view model; the message content is not
            // inspected.
            Close(this);
        }
    }
}

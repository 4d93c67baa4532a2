/*
 * Asks the user to review the app in the store, in two stages held in persisted settings. First, a
 * rating above the threshold sets ReviewInStorePromptTrigger. On a later initialisation, that
 * setting makes the listener watch play position instead. Two seconds into playback it shows the
 * store review dialog once, marking it as seen and clearing the trigger. After that,
 * initialisation attaches neither handler.
 */
using System.Threading.Tasks;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Player;
using GarvaTo.Features.Types.Dialog;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Strings;

namespace GarvaTo.Features.NPS
{
    public class ReviewInStoreFeedbackListener : IInitialisable
    {
        /// <summary>
        /// Ratings must be strictly greater than this: 9 and 10 set the trigger, 8 does not.
        /// </summary>
        private const int ScoreThreshold = 8;
        private const int NumSecondsBeforeDisplay = 2;

        private readonly IMessageBoxDisplayer _messageBoxDisplayer;
        private readonly IPlayer _player;

        private IApplicationSettings _applicationSettings;
        private INetPromoterScoreService _nps;
        private bool _messageShown;
        private IAppStoreLauncher _appStoreLauncher;
        /// <summary>
        /// Guards _messageShown, so two position updates handled at the same moment cannot both
        /// open the dialog.
        /// </summary>
        private object _messageDisplayLock = new object();

        public ReviewInStoreFeedbackListener(IMessageBoxDisplayer messageBoxDisplayer, IPlayer player, IApplicationSettings applicationSettings, INetPromoterScoreService nps, IAppStoreLauncher appStoreLauncher)
        {
            _messageBoxDisplayer = messageBoxDisplayer;
            _player = player;
            _applicationSettings = applicationSettings;
            _nps = nps;
            _appStoreLauncher = appStoreLauncher;
        }

        public bool IsInitialised { get; private set; }

        public Task<bool> InitialiseAsync()
        {
            Logger.Debug(this, "Review in store listener initialising");

            // Player mode takes priority: once the trigger is set, rating events are no longer
            // watched.
            if (NeedToListenToPlayer())
            {
                Logger.Debug(this, "Review in store listener in 'listen to player' mode");
                _player.PlayerDetails.PlayPositionChanged += OnPlayPositionChanged;
            }
            else if (NeedToListenForFeedback())
            {
                Logger.Debug(this, "Review in store listener in 'listen to feedback' mode");
                _nps.NpsSent += OnNpsSent;
            }

            IsInitialised = true;
            return Task.FromResult(true);
        }

        private bool NeedToListenForFeedback()
        {
            // Both conditions false means no high rating has set the trigger and the dialog has
            // never been shown. Once the dialog has been shown, neither mode's condition holds.
            return !_applicationSettings.ReviewInStorePromptTrigger && !_applicationSettings.HasSeenReviewInStorePrompt;
        }

        private bool NeedToListenToPlayer()
        {
            return _applicationSettings.ReviewInStorePromptTrigger;
        }

        private void OnPlayPositionChanged(object sender, PlayerDetailsPositionEventArgs playerDetailsPostionEventArgs)
        {
            lock (_messageDisplayLock)
            {
                if (!_messageShown)
                {
                    // The position is truncated to whole seconds, so any update from 2.0 up to
                    // just under 3.0 seconds matches; for example, 2.7 becomes 2. Updates while
                    // not playing, or outside that second, are skipped and the handler stays
                    // attached.
                    if (((int) playerDetailsPostionEventArgs.PlayPosition.TotalSeconds) == NumSecondsBeforeDisplay && _player.PlayerState == PlayerState.Playing)
                    {
                        _messageShown = true;
                        // The handler is detached and the settings are updated before the dialog
                        // opens, so the prompt is recorded even if the user dismisses it.
                        _player.PlayerDetails.PlayPositionChanged -= OnPlayPositionChanged;
                        _applicationSettings.HasSeenReviewInStorePrompt = true;
                        _applicationSettings.ReviewInStorePromptTrigger = false;
                        _messageBoxDisplayer.ShowDialog(new MessageBoxInfo
                        {
                            MessageTitle = Translation.C_StoreReviewDialogueHeading,
                            MessageBody = new[] { Translation.C_StoreReviewDialogueBody },
                            PositiveButtonAction = result => { _appStoreLauncher.Launch(); },
                            PositiveButtonLabel = Translation.C_ContinueButton,
                            NegativeButtonLabel = Translation.C_NotNowButton,
                            NegativeButtonAction = result => { },

                            SubPageName = UserHistory.Schema.NavigationSubPage.Storeratingrequest,
                            PositiveNavigationControl = UserHistory.Schema.NavigationControl.Continuebutton,
                            NegativeNavigationControl = UserHistory.Schema.NavigationControl.Notnowbutton
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Only sets the trigger. The player handler is attached solely in InitialiseAsync, so the
        /// review dialog waits for the next initialisation that reads this setting.
        /// </summary>
        private void OnNpsSent(int score)
        {
            if (score > ScoreThreshold)
            {
                _applicationSettings.ReviewInStorePromptTrigger = true;
            }
        }
    }
}

/*
 * Shared base for the listeners that wait for a moment of user delight and then invite the user to
 * give feedback. Subclasses decide when that moment comes. This class holds the injected services,
 * checks the persisted NPSDelightsHasBeenShownPrompt setting that all the subclasses share, and
 * shows the invitation dialog at most once per instance. Once a rating is submitted, OnNpsSent
 * sets that setting, so later initialisations of the subclasses skip their subscriptions.
 */
using GarvaTo.Features.Errors;
using GarvaTo.Features.Types.Dialog;
using GarvaTo.Strings;

namespace GarvaTo.Features.NPS
{
    public abstract class BaseNpsDelights
    {
        /// <summary>
        /// Guards _messageShown so that two calls to ShowNpsMessageBox made at the same moment
        /// cannot both pass the check and open two dialogs.
        /// </summary>
        private object _messageDisplayLock = new object();
        private bool _messageShown;

        public BaseNpsDelights(IMessageBoxDisplayer messageBoxDisplayer, IApplicationSettings applicationSettings, INpsLauncher npsLauncher, INetPromoterScoreService nps)
        {
            MessageBoxDisplayer = messageBoxDisplayer;
            ApplicationSettings = applicationSettings;
            NpsLauncher = npsLauncher;
            Nps = nps;
        }

        public IMessageBoxDisplayer MessageBoxDisplayer { get; set; }
        public IApplicationSettings ApplicationSettings { get; set; }
        public INpsLauncher NpsLauncher { get; set; }
        public INetPromoterScoreService Nps { get; set; }

        /// <summary>
        /// True until the shared setting records that the prompt was shown or a rating was sent;
        /// subclasses call it in InitialiseAsync to decide whether to subscribe at all.
        /// </summary>
        public bool NeedToListenToNPSPrompt()
        {
            return !ApplicationSettings.NPSDelightsHasBeenShownPrompt;
        }

        /// <summary>
        /// Handler for Nps.NpsSent that subclasses attach. The rating value is ignored: it only
        /// marks the prompt as done and then detaches itself, so it runs once per subscription.
        /// </summary>
        protected void OnNpsSent(int rating)
        {
            ApplicationSettings.NPSDelightsHasBeenShownPrompt = true;
            Nps.NpsSent -= OnNpsSent;
        }

        public void ShowNpsMessageBox()
        {
            lock (_messageDisplayLock)
            {
                // The flag belongs to this instance only, so each listener carries its own; the
                // persisted setting is what stops a second listener from prompting.
                if (!_messageShown)
                {
                    _messageShown = true;
                    MessageBoxDisplayer.ShowDialog(new MessageBoxInfo
                        {
                            MessageTitle = Translation.C_NPSDelightfulMomentDialogueHeading,
                            MessageBody = new[] { Translation.C_NPSDelightfulMomentDialogueBody },
                            PositiveButtonAction = result =>
                                {
                                    // Continue opens the feedback page and Not now does nothing;
                                    // the dialog does not come back either way, because the
                                    // callers set the shown setting before showing it.
                                    NpsLauncher.GoToFeedbackPage();
                                },
                            PositiveButtonLabel = Translation.C_ContinueButton,
                            NegativeButtonLabel = Translation.C_NotNowButton,
                            NegativeButtonAction = result => { },

                            SubPageName = UserHistory.Schema.NavigationSubPage.Npsdelightsprompt,
                            PositiveNavigationControl = UserHistory.Schema.NavigationControl.Continuebutton,
                            NegativeNavigationControl = UserHistory.Schema.NavigationControl.Notnowbutton
                        });
                }
            }
        }

        /// <summary>
        /// Rechecked inside subclass event handlers, so a listener stands down and unsubscribes
        /// once another trigger has already set the shared setting.
        /// </summary>
        public bool CheckIfNPSPromptNotSetByOtherTriggers()
        {
            return !ApplicationSettings.NPSDelightsHasBeenShownPrompt;
        }
    }
}

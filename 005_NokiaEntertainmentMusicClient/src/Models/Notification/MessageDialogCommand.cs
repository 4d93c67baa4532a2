/*
 * Describes one button of a message dialog: a command type plus an optional action to run when the
 * button is chosen. The button caption is looked up from localized strings by type.
 */
using System;
using Nokia.Entertainment.Music.Client.Strings;

namespace Nokia.Entertainment.Music.Client.Models.Notification
{
    internal sealed class MessageDialogCommand
    {
        /// <summary>
        /// Leaves WhenSelected null, which MessageDialogModel turns into a button with no action.
        /// </summary>
        public MessageDialogCommand(MessageDialogCommandType type)
        {
            this.Type = type;
        }

        /// <summary>
        /// Requires an action; use the one-argument constructor for buttons that only dismiss the
        /// dialog.
        /// </summary>
        public MessageDialogCommand(MessageDialogCommandType type, Action whenSelected)
        {
            if (whenSelected == null)
                throw new ArgumentNullException("whenSelected");

            this.Type = type;
            this.WhenSelected = whenSelected;
        }

        public MessageDialogCommandType Type
        {
            get;
            private set;
        }

        public Action WhenSelected
        {
            get;
            private set;
        }

        /// <summary>
        /// Computed on each read, so it follows the current localized strings. Several types reuse
        /// strings named for other screens: for example, Confirm shows the mix-delete confirm text
        /// and Retry shows the retry-all download text.
        /// </summary>
        public string Message
        {
            get
            {
                switch (Type)
                {
                    case MessageDialogCommandType.Close:
                        return Translation.DialogueCloseButton;

                    case MessageDialogCommandType.Ok:
                        return Translation.DialogueOKButton;

                    case MessageDialogCommandType.Confirm:
                        return Translation.HubOfflineDialogMixDeleteConfirmButton;

                    case MessageDialogCommandType.Cancel:
                        return Translation.ButtonCancel;

                    case MessageDialogCommandType.NotNow:
                        return Translation.DialogueNotNowButton;

                    case MessageDialogCommandType.Settings:
                        return Translation.NokiaMusicPlusSubscriptionActivatedMessageSettingsBtn;

                    case MessageDialogCommandType.Subscribe:
                        return Translation.NokiaMusicPlusTrialEndedMessageSubscribeBtn;

                    case MessageDialogCommandType.SignOut:
                        return Translation.SettingsSignOutConfirmationMessageConfirmButton;

                    case MessageDialogCommandType.FindOutMore:
                        return Translation.NokiaMusicPlusSubscribeButton;

                    case MessageDialogCommandType.FreeTrial:
                        return Translation.NokiaMusicPlusStartTrialButton;

                    case MessageDialogCommandType.Clear:
                        return Translation.DialogueClearButton;

                    case MessageDialogCommandType.Yes:
                        return Translation.DialogueYesButton;

                    case MessageDialogCommandType.No:
                        return Translation.DialogueNoButton;

                    case MessageDialogCommandType.FAQ:
                        return Translation.DialogueFAQButton;

                    case MessageDialogCommandType.Retry:
                        return Translation.DownloadViewAppBarRetryAll;

                    // Any enum value without a case here throws, so adding a
                    // MessageDialogCommandType needs a matching case.
                    default:
                        string exceptionMessage = string.Format("Unknown MessageDialogCommandType: {0}", Type);
                        throw new NotSupportedException(exceptionMessage);
                }
            }
        }
    }
}

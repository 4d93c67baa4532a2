/*
 * Mutable description of a dialog: its title, body lines, footer, button labels, navigation
 * controls and checkbox label. The button callbacks receive a MessageBoxResult that reports the
 * checkbox state.
 */
namespace GarvaTo.Features.Types.Dialog
{
    using System;
    using GarvaTo.Features.UserHistory.Schema;
    using Nokia.Music.Types;

    public class MessageBoxInfo
    {
        public MessageBoxInfo()
        {
        }

        /// <summary>
        /// Shortcut for a single-paragraph dialog. It wraps the body in a one-element array and
        /// leaves every other property at its default, including MessageType and the button
        /// actions.
        /// </summary>
        public MessageBoxInfo(string messageTitle, string messageBody, NavigationSubPage subPageName)
        {
            this.MessageTitle = messageTitle;
            this.MessageBody = new[] { messageBody };
            this.SubPageName = subPageName;
        }

        public MessageBoxType MessageType { get; set; }
        public string MessageTitle { get; set; }
        public string[] MessageBody { get; set; }
        public string Footer { get; set; }
        public NavigationSubPage? SubPageName { get; set; }
        public string SourceTag { get; set; }
        public NavigationControl? PositiveNavigationControl { get; set; }
        public NavigationControl? NegativeNavigationControl { get; set; }
        public string TargetId { get; set; }
        public bool StayOnCurrentPage { get; set; }
        public string CheckBoxLabel { get; set; }
        public string PositiveButtonLabel { get; set; }
        public string NegativeButtonLabel { get; set; }
        public Action<MessageBoxResult> PositiveButtonAction { get; set; }
        public Action<MessageBoxResult> NegativeButtonAction { get; set; }
        public bool ShowUpsellDialog { get; set; }
    }

    /// <summary>
    /// Passed to the positive and negative button actions. It holds only whether the dialog's
    /// checkbox was ticked.
    /// </summary>
    public class MessageBoxResult
    {
        public MessageBoxResult()
        {
        }

        public bool IsOptionChecked { get; set; }
    }
}

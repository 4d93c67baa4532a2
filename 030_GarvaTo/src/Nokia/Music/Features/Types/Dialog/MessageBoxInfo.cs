namespace Nokia.Music.Features.Types.Dialog
{
    using System;
    using Nokia.Music.Features.UserHistory.Schema;

    /// <summary>
    /// Describes a dialog: its texts, buttons, button callbacks and the navigation analytics
    /// recorded for it. It holds data only; the error displayer shows it.
    /// </summary>
    public class MessageBoxInfo
    {
        public MessageBoxInfo()
        {
        }

        /// <summary>
        /// A dialog with a single body paragraph, recorded as the given sub page.
        /// </summary>
        public MessageBoxInfo(string messageTitle, string messageBody, NavigationSubPage subPageName)
        {
            this.MessageTitle = messageTitle;
            this.MessageBody = new[] { messageBody };
            this.SubPageName = subPageName;
        }

        public MessageBoxType MessageType { get; set; }

        public string MessageTitle { get; set; }

        /// <summary>
        /// Gets or sets the body paragraphs.
        /// </summary>
        public string[] MessageBody { get; set; }

        public NavigationSubPage? SubPageName { get; set; }

        /// <summary>
        /// Gets or sets the tag (e.g. an error code) recorded with the dialog's analytics.
        /// </summary>
        public string SourceTag { get; set; }

        public NavigationControl? PositiveNavigationControl { get; set; }

        public NavigationControl? NegativeNavigationControl { get; set; }

        public bool StayOnCurrentPage { get; set; }

        /// <summary>
        /// Gets or sets the label of the dialog's check box; none is shown when null.
        /// </summary>
        public string CheckBoxLabel { get; set; }

        public string PositiveButtonLabel { get; set; }

        public string NegativeButtonLabel { get; set; }

        public Action<MessageBoxResult> PositiveButtonAction { get; set; }

        public Action<MessageBoxResult> NegativeButtonAction { get; set; }
    }
}

namespace Nokia.Utilities.Phone.Notification
{
    using System;
    using System.Collections.Generic;
    using System.Windows;

    /// <summary>
    /// Shows message boxes with up to two buttons of the caller's choosing and reports which was pressed.
    /// </summary>
    public interface IMessageBox
    {
        /// <summary>
        /// Shows the message; when it is dismissed the callback gets a result that EndShow reads the pressed
        /// button's index from. Without buttons a single OK button is shown.
        /// </summary>
        void BeginShow(string title, string message, IEnumerable<string> buttons, int focusButtonIndex, AsyncCallback callback, object state = null);

        void BeginShow(string title, string message, IEnumerable<string> buttons = null);

        /// <summary>Gets the index of the button pressed; null when the box was dismissed otherwise (e.g. with Back).</summary>
        int? EndShow(IAsyncResult asyncResult);

        [Obsolete("Blocks the caller; use BeginShow.")]
        MessageBoxResult Show(string title, string message, MessageBoxButton button);

        void Show(string title, string message, MessageBoxButton button, Action<MessageBoxResult> callback);
    }
}

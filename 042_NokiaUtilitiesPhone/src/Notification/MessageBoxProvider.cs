namespace Nokia.Utilities.Phone.Notification
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Windows;

    /// <summary>
    /// IMessageBox over the phone's message box. The phone's box has at most two buttons: the first caller
    /// button takes the OK place (index 0), the second the Cancel place (index 1). The box is shown on the UI
    /// thread after the caller returns, and the callback runs there when it is dismissed.
    /// </summary>
    public sealed class MessageBoxProvider : IMessageBox
    {
        private readonly string buttonText;

        /// <param name="buttonText">Caption of the single button shown when the caller gives none.</param>
        public MessageBoxProvider(string buttonText)
        {
            if (string.IsNullOrEmpty(buttonText))
            {
                throw new ArgumentNullException("buttonText");
            }

            this.buttonText = buttonText;
        }

        public void BeginShow(string title, string message, IEnumerable<string> buttons, int focusButtonIndex, AsyncCallback callback, object state = null)
        {
            var labels = buttons == null ? new List<string> { this.buttonText } : buttons.ToList();
            if (labels.Count == 0 || labels.Count > 2)
            {
                throw new ArgumentException("A message box has one or two buttons.", "buttons");
            }

            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                var answer = MessageBox.Show(message, title, labels.Count == 1 ? MessageBoxButton.OK : MessageBoxButton.OKCancel);
                int? pressed = null;
                if (answer == MessageBoxResult.OK)
                {
                    pressed = 0;
                }
                else if (answer == MessageBoxResult.Cancel && labels.Count == 2)
                {
                    pressed = 1;
                }

                if (callback != null)
                {
                    callback(new MessageBoxAsyncResult(pressed, state));
                }
            });
        }

        public void BeginShow(string title, string message, IEnumerable<string> buttons = null)
        {
            this.BeginShow(title, message, buttons, 0, null, null);
        }

        public int? EndShow(IAsyncResult asyncResult)
        {
            var result = asyncResult as MessageBoxAsyncResult;
            if (result == null)
            {
                throw new ArgumentException("Not the result of BeginShow.", "asyncResult");
            }

            return result.ButtonIndex;
        }

        [Obsolete("Blocks the caller; use BeginShow.")]
        public MessageBoxResult Show(string title, string message, MessageBoxButton button)
        {
            return MessageBox.Show(message, title, button);
        }

        public void Show(string title, string message, MessageBoxButton button, Action<MessageBoxResult> callback)
        {
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                var answer = MessageBox.Show(message, title, button);
                if (callback != null)
                {
                    callback(answer == MessageBoxResult.OK ? MessageBoxResult.OK : MessageBoxResult.Cancel);
                }
            });
        }

        /// <summary>
        /// The completed showing of a message box: the pressed button's index and the caller's state.
        /// </summary>
        private sealed class MessageBoxAsyncResult : IAsyncResult
        {
            private ManualResetEvent waitHandle;

            public MessageBoxAsyncResult(int? buttonIndex, object state)
            {
                this.ButtonIndex = buttonIndex;
                this.AsyncState = state;
            }

            public int? ButtonIndex { get; private set; }

            public object AsyncState { get; private set; }

            public WaitHandle AsyncWaitHandle
            {
                get { return LazyInitializer.EnsureInitialized(ref this.waitHandle, () => new ManualResetEvent(true)); }
            }

            public bool CompletedSynchronously
            {
                get { return false; }
            }

            public bool IsCompleted
            {
                get { return true; }
            }
        }
    }
}

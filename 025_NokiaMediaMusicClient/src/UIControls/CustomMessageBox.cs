using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Phone.Controls;
using Nokia.Media.MusicClient.Translations;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Notification;

namespace Nokia.Media.MusicClient.UIControls
{
    /// <summary>
    /// This class is a temporary workaround for the issue with the Silverlight CustomMessageBox in Mango, it is not visually representative of the 
    /// intended result design wise.  Once a new official library is available it will be replaced.
    /// </summary>
    [CoverageExclude]
    public sealed class CustomMessageBoxProvider : IMessageBox
    {
        /// <summary>
        /// Creates a new instance of the <see cref="CustomMessageBoxProvider"/> class.
        /// </summary>
        /// <param name="buttonText">Text of the button shown when no buttons are given</param>
        public CustomMessageBoxProvider(string buttonText)
        {
            // An empty button text is rejected as well as null, because it is the caption of the
            // only button shown when no button list is given.
            if (string.IsNullOrEmpty(buttonText))
            {
                throw new ArgumentNullException("buttonText");
            }
            
            _buttonText = buttonText;
        }

        [Inject]
        public IApplicationDispatcherService ApplicationDispatcher { get; set; }

        /// <summary>
        /// Hops to the thread pool and then back to the UI dispatcher, so this can be called from
        /// any thread. Only the first and last entries of buttons are used, as the left and right
        /// buttons. A null list gives a single left button with the constructor's text, and a
        /// one-item list leaves the right button empty.
        /// </summary>
        public void BeginShow(string title, string message, IEnumerable<string> buttons, int focusButtonIndex, AsyncCallback callback, object state)
        {
            ApplicationDispatcher.ThreadPoolDispatch(delegate
            {
                ApplicationDispatcher.UiLazyDispatch(() =>
                {
                    var messageBox = new CustomMessageBox
                    {
                        Name = "MessageBox",
                        Caption = title,
                        Message = message,
                        LeftButtonContent = buttons != null ? buttons.FirstOrDefault() : _buttonText,
                        RightButtonContent = buttons != null ? (buttons.Count() > 1 ? buttons.LastOrDefault() : null) : null
                    };

                    if (callback != null)
                    {
                        EventHandler<DismissedEventArgs> messageEventHandler = null;
                        // The handler detaches itself first, so a box reports its result to the
                        // callback exactly once.
                        messageEventHandler = (sender, e) =>
                        {
                            messageBox.Dismissed -= messageEventHandler;

                            // The callback is queued again on the UI dispatcher, so it runs after
                            // the dismiss event has finished rather than inside it.
                            ApplicationDispatcher.UiLazyDispatch(() =>
                            {
                                var msgAsyncResult = new CustomMessageBoxAsyncResult
                                {
                                    AsyncState = state,
                                    Result = e.Result
                                };

                                callback(msgAsyncResult);
                            });
                        };

                        messageBox.Dismissed += messageEventHandler;
                    }

                    messageBox.Show();
                });
            });
        }

        public void BeginShow(string title, string message, IEnumerable<string> buttons)
        {
            BeginShow(title, message, buttons, 0, null, null);
        }

        /// <summary>
        /// Maps the left button to 0 and the right button to 1. Any other dismissal, such as the
        /// back key, gives null.
        /// </summary>
        public int? EndShow(IAsyncResult asyncResult)
        {
            var result = asyncResult as CustomMessageBoxAsyncResult;
            int? endResult = null;

            switch (result.Result)
            {
                case CustomMessageBoxResult.LeftButton:
                    endResult = 0;
                    break;
                case CustomMessageBoxResult.RightButton:
                    endResult = 1;
                    break;
            }

            return endResult;
        }

        /// <summary>
        /// OK it's not obsolete - just pointless; and if you use it in the app it will be unbddable.
        /// Please use the async BeginShow method instead.
        /// </summary>
        [Obsolete("OK it's not obsolete - just pointless; and if you use it in the app it will be unbddable.  Please use the async BeginShow method instead.")]
        public MessageBoxResult Show(string title, string message, MessageBoxButton button)
        {
            //this right here is a bug.  You cannot use a MessageBox message box in a background agent.  It throws an exception.
            return MessageBox.Show(message, title, button);
        }

        /// <summary>
        /// OK is always button 0. Cancel is added only for OKCancel.
        /// </summary>
        public void Show(string title, string message, MessageBoxButton button, Action<MessageBoxResult> callback)
        {
            var buttons = new List<string>();
            buttons.Add(Resource.MessageBoxOkButton);
            if (button == MessageBoxButton.OKCancel)
            {
                buttons.Add(Resource.ApplicationButtonCancel);
            }

            this.BeginShow(title, message, buttons, 0, (asyncResult) =>
            {
                int? buttonPressed = this.EndShow(asyncResult);

                // Only an explicit press of the first button counts as OK. A null result or the
                // second button is reported as Cancel.
                if (buttonPressed.HasValue && buttonPressed.Value == 0)
                {
                    callback(MessageBoxResult.OK);
                }
                else
                {
                    callback(MessageBoxResult.Cancel);
                }
            }, null);
        }

        private readonly string _buttonText;
    }

    /// <summary>
    /// Only Result and AsyncState are filled in by BeginShow. The other IAsyncResult members keep
    /// their defaults.
    /// </summary>
    public sealed class CustomMessageBoxAsyncResult : IAsyncResult
    {
        public CustomMessageBoxResult Result { get; set; }

        #region IAsyncResult Members
        public object AsyncState { get; set; }

        public System.Threading.WaitHandle AsyncWaitHandle { get; set; }

        public bool CompletedSynchronously { get; set; }

        public bool IsCompleted { get; set; }
        #endregion
    }
}

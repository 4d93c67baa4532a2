// Stand-in for Coding4Fun.Toolkit.Controls.PopUp<T, TPopUpResult> (Coding4Fun phone toolkit): a control shown over the
// current page in an open Popup. Tapping it completes it (with the default result), Back completes it as
// UserDismissed when TPopUpResult is PopUpResult; OnCompleted closes it and raises Completed once.
namespace Coding4Fun.Toolkit.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;
    using Microsoft.Phone.Controls;
    using StandIn.WindowsPhone;

    public abstract class PopUp<T, TPopUpResult> : Control
    {
        private Popup popup;

        protected PopUp()
        {
            this.Tap += (sender, e) =>
            {
                if (this.IsOpen)
                {
                    this.OnCompleted(new PopUpEventArgs<T, TPopUpResult>());
                }
            };
        }

        public event EventHandler<PopUpEventArgs<T, TPopUpResult>> Completed;

        public Brush Overlay { get; set; }

        public bool IsOpen
        {
            get { return this.popup != null && this.popup.IsOpen; }
        }

        /// <summary>The page shown when the pop-up was opened.</summary>
        protected PhoneApplicationPage Page { get; private set; }

        public virtual void Show()
        {
            if (this.IsOpen)
            {
                return;
            }

            var frame = Application.Current == null ? null : Application.Current.RootVisual as PhoneApplicationFrame;
            this.Page = frame == null ? null : frame.Content as PhoneApplicationPage;
            this.popup = new Popup { Child = this };
            BackHandlers.Register(this.popup, () =>
            {
                var args = new PopUpEventArgs<T, TPopUpResult>();
                if (typeof(TPopUpResult) == typeof(PopUpResult))
                {
                    args.PopUpResult = (TPopUpResult)(object)PopUpResult.UserDismissed;
                }

                this.OnCompleted(args);
                return true;
            });
            this.popup.IsOpen = true;
        }

        public virtual void OnCompleted(PopUpEventArgs<T, TPopUpResult> result)
        {
            if (this.popup == null)
            {
                return;
            }

            BackHandlers.Unregister(this.popup);
            this.popup.IsOpen = false;
            this.popup.Child = null;
            this.popup = null;

            var handler = this.Completed;
            if (handler != null)
            {
                handler(this, result);
            }
        }
    }
}

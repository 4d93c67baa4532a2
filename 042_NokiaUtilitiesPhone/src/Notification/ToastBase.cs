namespace Nokia.Utilities.Phone.Notification
{
    using System;
    using System.Windows.Threading;
    using Coding4Fun.Toolkit.Controls;

    /// <summary>
    /// Base of the app's toasts: shown over the page and closed by itself after DisplayTime (NoResponse),
    /// or earlier when tapped (Ok). Subclasses give it its style and text.
    /// </summary>
    public abstract class ToastBase : PopUp<string, PopUpResult>
    {
        public static readonly TimeSpan DisplayTime = TimeSpan.FromSeconds(4);

        private DispatcherTimer timer;

        public override void Show()
        {
            base.Show();
            this.timer = new DispatcherTimer { Interval = DisplayTime };
            this.timer.Tick += this.OnTimerTick;
            this.timer.Start();
        }

        public override void OnCompleted(PopUpEventArgs<string, PopUpResult> result)
        {
            if (this.timer != null)
            {
                this.timer.Stop();
                this.timer = null;
            }

            base.OnCompleted(result);
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            this.OnCompleted(new PopUpEventArgs<string, PopUpResult> { PopUpResult = PopUpResult.NoResponse });
        }
    }
}

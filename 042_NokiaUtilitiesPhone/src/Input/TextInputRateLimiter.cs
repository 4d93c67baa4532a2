namespace Nokia.Utilities.Phone.Input
{
    using System;
    using Nokia.Utilities.Phone.Application;

    /// <summary>
    /// Passes typed text on to an action at most once per dispatcher tick: each keystroke's text replaces the
    /// pending one, and on the next tick the latest text is handed on, unless it equals the text handed on
    /// last time.
    /// </summary>
    public sealed class TextInputRateLimiter
    {
        private readonly IApplicationDispatcherService dispatcher;
        private readonly Action<string> action;
        private readonly object syncRoot = new object();
        private string pendingText;
        private string lastText;
        private bool waiting;

        public TextInputRateLimiter(IApplicationDispatcherService dispatcher, Action<string> action)
        {
            if (dispatcher == null)
            {
                throw new ArgumentNullException("dispatcher");
            }

            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            this.dispatcher = dispatcher;
            this.action = action;
        }

        /// <summary>
        /// Takes the text as typed so far.
        /// </summary>
        public void Input(string text)
        {
            lock (this.syncRoot)
            {
                this.pendingText = text;
                if (this.waiting)
                {
                    return;
                }

                this.waiting = true;
            }

            this.dispatcher.Tick += this.OnTick;
        }

        /// <summary>
        /// Drops any pending text and forgets the text last handed on, so the same text is handed on again
        /// when next typed.
        /// </summary>
        public void ClearInput()
        {
            bool wasWaiting;
            lock (this.syncRoot)
            {
                wasWaiting = this.waiting;
                this.waiting = false;
                this.pendingText = null;
                this.lastText = null;
            }

            if (wasWaiting)
            {
                this.dispatcher.Tick -= this.OnTick;
            }
        }

        private void OnTick(object sender, EventArgs e)
        {
            this.dispatcher.Tick -= this.OnTick;
            string text;
            lock (this.syncRoot)
            {
                if (!this.waiting)
                {
                    return;
                }

                this.waiting = false;
                text = this.pendingText;
                if (text == this.lastText)
                {
                    return;
                }

                this.lastText = text;
            }

            this.action(text);
        }
    }
}

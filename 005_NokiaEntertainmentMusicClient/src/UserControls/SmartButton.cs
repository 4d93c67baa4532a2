/*
 * Provides a button that raises SpecialKeyPressed whenever Enter or Space is pressed while it has
 * focus, after the base Button has processed the key. Subscribers are stored through lock-free add
 * and remove accessors that retry a compare-and-swap until no other thread has changed the
 * delegate in between.
 */
using System;
using System.Threading;
using Windows.System;

namespace Nokia.Entertainment.Music.Client.UserControls
{
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Automation.Peers;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Input;

    internal sealed class SmartButton : Button
    {
        protected override void OnKeyDown(KeyRoutedEventArgs e)
        {
            base.OnKeyDown(e);

            // With no subscribers the key is left to the base Button alone. Any other key never
            // raises the event.
            if (this._specialKeyPressed != null)
            {
                if (e.Key == VirtualKey.Enter || e.Key == VirtualKey.Space)
                {
                    this._specialKeyPressed();
                }
            }
        }

        /// <summary>
        /// Each accessor retries until CompareExchange confirms that the field still holds the
        /// delegate it read.
        /// </summary>
        public event Action SpecialKeyPressed
        {
            add
            {
                Action current;
                Action updated;
                do
                {
                    current = this._specialKeyPressed;
                    updated = (Action)Delegate.Combine(current, value);
                }
                while (Interlocked.CompareExchange(ref this._specialKeyPressed, updated, current) != current);
            }

            remove
            {
                Action current;
                Action updated;
                do
                {
                    current = this._specialKeyPressed;
                    updated = (Action)Delegate.Remove(current, value);
                }
                while (Interlocked.CompareExchange(ref this._specialKeyPressed, updated, current) != current);
            }
        }

        private Action _specialKeyPressed;
    }
}

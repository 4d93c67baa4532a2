using System;
using System.Threading;
using Windows.System;

namespace Nokia.Entertainment.Music.Client.UserControls
{
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Automation.Peers;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Input;

    /// <summary>
    /// Button that also raises SpecialKeyPressed for Enter and Space, alongside its normal Click.
    /// </summary>
    internal sealed class SmartButton : Button
    {
        protected override void OnKeyDown(KeyRoutedEventArgs e)
        {
            base.OnKeyDown(e);

            // Raised after base.OnKeyDown, only for Enter or Space, on every KeyDown that reaches
            // this button.
            if (this.OnSpecialKeyPressed != null)
            {
                if (e.Key == VirtualKey.Enter || e.Key == VirtualKey.Space)
                {
                    this.OnSpecialKeyPressed();
                }
            }
        }

        public event Action SpecialKeyPressed
        {
            add
            {
                Action ohers;
                Action value2;
                do
                {
                    ohers = this.OnSpecialKeyPressed;
                    value2 = (Action)Delegate.Combine(ohers, value);
                }
                while (Interlocked.CompareExchange(ref this.OnSpecialKeyPressed, value2, ohers) != ohers);
            }

            remove
            {
                Action ohers;
                Action value2;
                do
                {
                    ohers = this.OnSpecialKeyPressed;
                    value2 = (Action)Delegate.Remove(ohers, value);
                }
                while (Interlocked.CompareExchange(ref this.OnSpecialKeyPressed, value2, ohers) != ohers);
            }
        }

        private Action OnSpecialKeyPressed;
    }
}

namespace Nokia.Entertainment.Music.Client.UserControls
{
    using System;
    using System.Threading;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Input;

    /// <summary>
    /// ListView that raises UserInteraction on mouse-wheel and touch manipulation so callers can
    /// tell user scrolling apart from programmatic scrolling.
    /// </summary>
    internal sealed class LyricListView : Windows.UI.Xaml.Controls.ListView
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Items must be MyListViewItem so their gestures keep routing up to this list.
            return new MyListViewItem();
        }

        protected override void OnPointerWheelChanged(PointerRoutedEventArgs e)
        {
            base.OnPointerWheelChanged(e);

            // Raised after base handling and once per wheel step or manipulation delta, so one
            // gesture can give many calls.
            if (this.OnUserInteraction != null)
            {
                this.OnUserInteraction();
            }
        }

        protected override void OnManipulationDelta(ManipulationDeltaRoutedEventArgs e)
        {
            base.OnManipulationDelta(e);

            if (this.OnUserInteraction != null)
            {
                this.OnUserInteraction();
            }
        }

        public event Action UserInteraction
        {
            add
            {
                Action ohers;
                Action value2;
                do
                {
                    ohers = this.OnUserInteraction;
                    value2 = (Action)Delegate.Combine(ohers, value);
                }
                while (Interlocked.CompareExchange(ref this.OnUserInteraction, value2, ohers) != ohers);
            }

            remove
            {
                Action ohers;
                Action value2;
                do
                {
                    ohers = this.OnUserInteraction;
                    value2 = (Action)Delegate.Remove(ohers, value);
                }
                while (Interlocked.CompareExchange(ref this.OnUserInteraction, value2, ohers) != ohers);
            }
        }

        private Action OnUserInteraction;

        public class MyListViewItem : Windows.UI.Xaml.Controls.ListViewItem
        {
            protected override void OnRightTapped(Windows.UI.Xaml.Input.RightTappedRoutedEventArgs e)
            {
                base.OnRightTapped(e);
                // Cleared after base handling so the event keeps bubbling to the list instead of
                // stopping at the item.
                e.Handled = false;
            }

            protected override void OnManipulationStarted(ManipulationStartedRoutedEventArgs e)
            {
                base.OnManipulationStarted(e);
                e.Handled = false;
            }

            protected override void OnPointerWheelChanged(PointerRoutedEventArgs e)
            {
                base.OnPointerWheelChanged(e);
                e.Handled = false;
            }
        }
    }
}

/*
 * Provides a ListView that raises UserInteraction whenever the user scrolls it with a mouse wheel
 * or drags it by touch. Its item containers clear the Handled flag on right-tap,
 * manipulation-start and wheel events, so those events keep routing up to the list instead of
 * stopping at the item.
 */
namespace Nokia.Entertainment.Music.Client.UserControls
{
    using System;
    using System.Threading;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Input;

    internal sealed class LyricListView : Windows.UI.Xaml.Controls.ListView
    {
        /// <summary>
        /// Every item is wrapped in MyListViewItem instead of the default container.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new MyListViewItem();
        }

        /// <summary>
        /// Subscribers are notified after the base ListView has processed the wheel input.
        /// </summary>
        protected override void OnPointerWheelChanged(PointerRoutedEventArgs e)
        {
            base.OnPointerWheelChanged(e);

            if (this._userInteraction != null)
            {
                this._userInteraction();
            }
        }

        protected override void OnManipulationDelta(ManipulationDeltaRoutedEventArgs e)
        {
            base.OnManipulationDelta(e);

            if (this._userInteraction != null)
            {
                this._userInteraction();
            }
        }

        /// <summary>
        /// Lock-free accessors: each pass reads the current delegate, builds the combined or
        /// reduced delegate, and swaps it in only if the field is unchanged. If another thread
        /// changed the field in between, the loop retries.
        /// </summary>
        public event Action UserInteraction
        {
            add
            {
                Action current;
                Action updated;
                do
                {
                    current = this._userInteraction;
                    updated = (Action)Delegate.Combine(current, value);
                }
                while (Interlocked.CompareExchange(ref this._userInteraction, updated, current) != current);
            }

            remove
            {
                Action current;
                Action updated;
                do
                {
                    current = this._userInteraction;
                    updated = (Action)Delegate.Remove(current, value);
                }
                while (Interlocked.CompareExchange(ref this._userInteraction, updated, current) != current);
            }
        }

        private Action _userInteraction;

        /// <summary>
        /// Each override lets the base item process the event, then clears Handled so the event
        /// continues to route to the parent list.
        /// </summary>
        public class MyListViewItem : Windows.UI.Xaml.Controls.ListViewItem
        {
            protected override void OnRightTapped(Windows.UI.Xaml.Input.RightTappedRoutedEventArgs e)
            {
                base.OnRightTapped(e);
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

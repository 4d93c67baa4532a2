/*
 * Keeps a long list's scroll offset when its item source changes. Every viewport change and every
 * close of the jump list records how far the visible area sits below the top of the content
 * bounds. When a new item list arrives, the change callback of a dependency property bound to
 * ItemsSource restores that offset against the new bounds. The restore happens on a later
 * dispatcher pass. The template has to be applied before either path runs, because both use the
 * viewport control found in it.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Data;
using Microsoft.Phone.Controls;
using System.Windows.Controls.Primitives;

namespace Nokia.Media.MusicClient.UIControls
{
    public class EnhancedLongListSelector : LongListSelector
    {
        /// <summary>
        /// OnApplyTemplate binds this control's own ItemsSource onto this property, so every new
        /// item list arrives here and fires OnInternalItemsSourceChanged.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceInternalProperty =
            DependencyProperty.Register("InternalItemsSource",
                                        typeof(IList),
                                        typeof(EnhancedLongListSelector),
                                        new PropertyMetadata(OnInternalItemsSourceChanged));
        /// <summary>
        /// Distance of the viewport top below the content bounds' top. It is forced to zero
        /// whenever the bounds start at or above zero.
        /// </summary>
        private double _scrollTop;
        private ViewportControl _viewportControl;

        public EnhancedLongListSelector()
        {
            this.JumpListClosed += EnhancedLongListSelector_JumpListClosed;
        }

        public IList InternalItemsSource
        {
            get
            {
                return (IList)GetValue(ItemsSourceInternalProperty);
            }
            set
            {
                SetValue(ItemsSourceInternalProperty, value);
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must contain a part named ViewportControl of this type, because save
            // and restore both read it.
            _viewportControl = (ViewportControl)GetTemplateChild("ViewportControl");

            _viewportControl.ViewportChanged += ViewportControl_ViewportChanged;

            // The binding is set only after the viewport control is found, so the first restore it
            // triggers already has one.
            this.SetBinding(ItemsSourceInternalProperty, new Binding("ItemsSource") { Source = this });
        }

        private static void OnInternalItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            EnhancedLongListSelector longListSelector = (EnhancedLongListSelector)d;
            longListSelector.RestoreScrollPosition();
        }

        private void EnhancedLongListSelector_JumpListClosed(object sender, EventArgs e)
        {
            SaveScrollPosition();
        }

        private void RestoreScrollPosition()
        {
            // Queued on the dispatcher instead of run at once, so Bounds is read on a later pass
            // after the new items were handed over.
            this.Dispatcher.BeginInvoke(() =>
                {
                    _viewportControl.SetViewportOrigin(new Point(0d, _viewportControl.Bounds.Top + _scrollTop));
                }
            );
        }

        private void SaveScrollPosition()
        {
            // Example: Bounds.Top 200 and Viewport.Top 500 store 300. A later restore with
            // Bounds.Top 150 moves the origin to 450.
            if (_viewportControl.Bounds.Top > 0d)
            {
                _scrollTop = _viewportControl.Viewport.Top - _viewportControl.Bounds.Top;
            }
            else
            {
                _scrollTop = 0d;
            }
        }

        private void ViewportControl_ViewportChanged(object sender, ViewportChangedEventArgs e)
        {
            SaveScrollPosition();
        }
    }
}
